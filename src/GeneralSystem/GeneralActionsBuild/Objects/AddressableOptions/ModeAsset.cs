/*
 * ArraysObject is 0 and the default; SingleObject is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum ModeAsset
    {
        ArraysObject, SingleObject,
    }
}
