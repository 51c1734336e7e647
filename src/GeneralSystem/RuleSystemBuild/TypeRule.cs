/*
 * Goal is 0 and the default; Game is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.RuleSystemBuild
{
    public enum TypeRule
    {
        Goal, Game
    }
}
