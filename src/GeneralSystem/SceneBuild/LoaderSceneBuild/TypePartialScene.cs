/*
 * Custom is 0 and the default; Auto is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.LoaderSceneBuild
{
    public enum TypePartialScene
    {
        Custom, Auto,
    }
}
