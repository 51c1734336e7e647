/*
 * Explicit int base, the same as the default; Quantity 0, Time 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.RuleSystemBuild.Goal
{
    // ReSharper disable InconsistentNaming
    public enum TypeGoal : int
    {
        Quantity, Time
    }
}
