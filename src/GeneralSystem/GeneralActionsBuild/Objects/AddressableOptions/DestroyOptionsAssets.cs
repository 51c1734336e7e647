/*
 * Immediate, Progressive and WithSceneUnload valued 0 to 2; Immediate is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum DestroyOptionsAssets
    {
        Immediate, Progressive, WithSceneUnload
    }
}
