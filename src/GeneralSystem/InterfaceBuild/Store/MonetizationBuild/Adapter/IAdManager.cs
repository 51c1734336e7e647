/*
 * Five void calls an ad back end must supply; the banner is the only one with a matching hide
 * call.
 */
namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store.MonetizationBuild.Adapter
{
    public interface IAdManager
    {
        void ShowInterstitialAd();
        void ShowRewardedAd();
        void ShowOfferWall();
        void ShowBannerAd();
        void HideBannerAd();
    }
}
