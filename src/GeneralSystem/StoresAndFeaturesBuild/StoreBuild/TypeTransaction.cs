/*
 * Buy 0, FinishLevel 1, Add 2; Buy is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.StoreBuild
{
    // ReSharper disable InconsistentNaming
    public enum TypeTransaction
    {
        Buy, FinishLevel, Add
    }
}
