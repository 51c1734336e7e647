/*
 * Unique is 0 and the default; Multiple is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    // ReSharper disable InconsistentNaming
    public enum TypeBuy
    {
        Unique, Multiple
    }
}
