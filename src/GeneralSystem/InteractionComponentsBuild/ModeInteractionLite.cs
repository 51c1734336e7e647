/*
 * Global is 0 and the default; Local is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
    public enum ModeInteractionLite
    {
        Global,
        Local,
    }
}
