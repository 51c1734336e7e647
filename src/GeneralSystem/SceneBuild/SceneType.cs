/*
 * Partial is 0 and the default; Complete is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.SceneBuild
{
    public enum SceneType
    {
        Partial, Complete
    }
}
