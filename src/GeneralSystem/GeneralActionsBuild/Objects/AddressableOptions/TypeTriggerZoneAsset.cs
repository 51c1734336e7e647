/*
 * ModeLoad is 0 and the default; ModeUnload is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum TypeTriggerZoneAsset
    {
        ModeLoad, ModeUnload
    }
}
