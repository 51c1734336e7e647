/*
 * Same two members as TypeActionGame, Game 0 and Gameplay 1, but a separate type.
 */
namespace RaldaLor.Scripts.GeneralSystem.GameManagerBuild
{
    public enum TypeChangeState
    {
        Game,
        Gameplay,
    }
}
