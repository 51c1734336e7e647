/*
 * AdsTicket is 0 and the default; Other is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    // ReSharper disable InconsistentNaming
    public enum StoreItemBuy
    {
        AdsTicket, Other
    }
}
