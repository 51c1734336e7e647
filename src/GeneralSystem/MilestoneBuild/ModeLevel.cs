// ReSharper disable InconsistentNaming
namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    public enum ModeLevel
    {
        /// <summary>
        /// Complete is 0, so an unset level mode reads Complete.
        /// </summary>
        Complete,
        ByTime,
        LightSpeed
    }
}
