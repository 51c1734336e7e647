/*
 * Lock is 0 and the default; Unlock is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    
    // ReSharper disable InconsistentNaming
    public enum StatusLock
    {
        Lock,Unlock
    }
}
