/*
 * Player is 0 and the default; Level is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
    public enum ModeCreateObject
    {
        Player, Level
    }
}
