/*
 * Immediate is 0 and the default; Progressive is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum UnloadOptionsAssets
    {
        Immediate, Progressive
    }
}
