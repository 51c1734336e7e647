/*
 * NotAvailable is 0, so unset fields read NotAvailable; ByMap is 3.
 */
namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    // ReSharper disable InconsistentNaming
    public enum ModeUnlock 
    {
        NotAvailable,
        Unlock,
        ByLevel,
        ByMap
    }
}
