/*
 * Both is 0, so an unset field selects Both; Feel is 1, Generic 2.
 */
namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
    public enum ModeInteractionScript
    {
        Both, Feel, Generic
    }
}
