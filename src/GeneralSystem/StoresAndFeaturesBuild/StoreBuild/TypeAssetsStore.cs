/*
 * Ship is 0 and the default; Esthetics is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    public enum TypeAssetsStore
    {
        Ship,Esthetics
    }
}
