/*
 * Four sources valued 0 to 3; FromStore is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.StoresAndFeaturesBuild.Screen
{
    // ReSharper disable InconsistentNaming
    public enum TypeGetSomething
    {
        FromStore, FromGameplay, FromAds, FromOther
    }
}
