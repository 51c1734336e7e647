/*
 * None is 0 and the default, then Single 1 and Multiple 2.
 */
namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
    public enum TypeInteractionGameObjectGeneric
    {
        None,
        Single,
        Multiple,
    }
}
