/*
 * Two members, Game at 0 as the default and Gameplay at 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.GameManagerBuild
{
    public enum TypeActionGame
    {
        Game,
        Gameplay
    }
}
