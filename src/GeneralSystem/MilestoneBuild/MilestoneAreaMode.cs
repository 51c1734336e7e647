/*
 * Unlock 0, ByArea 1, ByLevel 2, Lock 3; unset fields read Unlock.
 */
namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    // ReSharper disable InconsistentNaming
    public enum MilestoneAreaMode
    {
        Unlock, ByArea, ByLevel, Lock
    }
}
