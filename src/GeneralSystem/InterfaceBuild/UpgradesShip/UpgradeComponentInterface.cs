/*
 * Handles one upgrade row for a ship part: its button, price text, ads option and max-level
 * marker. Upgrade requests are checked against three private flags. A blocked request shows an
 * alert popup at the top; a request that passes refreshes the interface.
 */
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild.PopupMessage;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.UpgradesShip
{
    public class UpgradeComponentInterface : MonoBehaviour
    {
        [SerializeField] public Button buttonUpgrade;
        [SerializeField] public TextMeshProUGUI textPriceUpgrade;
        [SerializeField] public GameObject canUpgradeWithAds;
        [SerializeField] public GameObject maxLevelUpgrade;
        [SerializeField] public InteractionFeelMinimal onMaxLevelUp;

        bool _canUpgrade;
        bool _canUpgradeWithAds;
        bool _maxLevelUp;
        
        private void OnEnable()
        {
            UpdateInterface();
        }

        public void UpgradePart()
        {
            // The max-level check comes first, so a maxed part shows "MAX" even when _canUpgrade
            // is false.
            if (_maxLevelUp)
            {
                PopupMessageManager.Instance.ShowPopupMenu("MAX", DirectionPopup.Top,TypePopupMessage.Alerts);
                return;
            }

            if (!_canUpgrade)
            {
                PopupMessageManager.Instance.ShowPopupMenu("Can't upgrade",DirectionPopup.Top, TypePopupMessage.Alerts);
                return;
            }
            
            UpdateInterface();
        }

        public void UpgradeWithAds()
        {
            if (!_canUpgradeWithAds)
            {
                PopupMessageManager.Instance.ShowPopupMenu("Can't upgrade with ads",DirectionPopup.Top, TypePopupMessage.Alerts);
                return;
            }

            // An upgrade that passes the ads check still goes through UpgradePart, so the
            // max-level and can-upgrade checks apply to ad upgrades too.
            UpgradePart();
        }

        public void UpdateInterface()
        {
        }
    }
}
