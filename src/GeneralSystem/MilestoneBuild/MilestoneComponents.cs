// ReSharper disable InconsistentNaming
namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    public enum MilestoneComponents
    {
        /// <summary>
        /// CompleteOnly is 0 and the default; PerfectTake is 3.
        /// </summary>
        CompleteOnly, SpecialObject, PerfectDamage, PerfectTake
    }
}
