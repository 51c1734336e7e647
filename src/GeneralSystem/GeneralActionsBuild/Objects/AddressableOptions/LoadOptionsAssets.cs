/*
 * WhenEnabled is 0 and the default; WhenTrigger is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum LoadOptionsAssets
    {
        WhenEnabled, WhenTrigger
    }
}
