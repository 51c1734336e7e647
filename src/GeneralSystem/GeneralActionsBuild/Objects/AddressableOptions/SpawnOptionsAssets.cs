/*
 * Four spawn options valued 0 to 3; Auto is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public enum SpawnOptionsAssets
    {
        Auto, Trigger, Progressive , WithSceneLoad
    }
}
