/*
 * GameObjects 0, MonoBehaviour 1, Both 2; GameObjects is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
    public enum TypeGenericActions
    {
        GameObjects, MonoBehaviour, Both 
    }
}
