/*
 * Wraps one ad-network implementation behind IAdManager and forwards the show and hide calls to
 * it.
 */
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store.MonetizationBuild.Adapter;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store.MonetizationBuild.Bussines;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store.MonetizationBuild
{
    public class AdsManager : MonoBehaviour
    {
        private IAdManager _adManager;

        /// <summary>
        /// Only AdMob is mapped; any other value leaves _adManager unchanged. Initialize must
        /// therefore run with AdMob before the show methods, which otherwise dereference a null
        /// field.
        /// </summary>
        public void Initialize(AdNetwork adNetwork)
        {
            switch (adNetwork)
            {
                case AdNetwork.AdMob:
                    _adManager = new AdMobManager();
                    return;
            }
        }

        public void ShowInterstitialAd()
        {
            _adManager.ShowInterstitialAd();
        }

        public void ShowRewardedAd()
        {
            _adManager.ShowRewardedAd();
        }

        public void ShowBannerAd()
        {
            _adManager.ShowBannerAd();
        }

        public void HideBannerAd()
        {
            _adManager.HideBannerAd();
        }
    }
}
