/*
 * AdMob is 0 and the default; UnityAds is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store.MonetizationBuild
{
    public enum AdNetwork
    {
        AdMob, UnityAds
    }
}
