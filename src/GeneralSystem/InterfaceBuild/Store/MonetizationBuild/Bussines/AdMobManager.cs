/*
 * Provides the AdMob-side IAdManager, whose methods all have empty bodies, so calls forwarded by
 * AdsManager return without doing anything; AdsManager never calls ShowOfferWall.
 */
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store.MonetizationBuild.Adapter;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store.MonetizationBuild.Bussines
{
    /// <summary>
    /// IAdManager implementation that AdsManager creates for AdNetwork.AdMob.
    /// </summary>
    public class AdMobManager : IAdManager
    {
        public void ShowInterstitialAd()
        {
        }

        public void ShowRewardedAd()
        {
        }

        public void ShowOfferWall()
        {
        }

        public void ShowBannerAd()
        {
        }

        public void HideBannerAd()
        {
        }
    }
}
