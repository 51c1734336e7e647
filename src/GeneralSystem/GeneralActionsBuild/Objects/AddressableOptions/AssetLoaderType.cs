/*
 * Awake, Start and Invoke valued 0 to 2; Awake is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum AssetLoaderType
    {
        Awake,
        Start,
        Invoke,
    }
}
