/*
 * NoStarted 0 through Perfect 3; an unset area state reads NoStarted.
 */
namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    // ReSharper disable InconsistentNaming
    public enum MilestoneAreaState
    {
        NoStarted,
        InProgress,
        Complete,
        Perfect
    }
}
