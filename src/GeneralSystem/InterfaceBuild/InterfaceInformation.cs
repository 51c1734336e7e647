/*
 * Mirrors the player profile onto sets of text labels. While enabled, it listens to
 * ProfileDataManager's info and wallet events and rewrites every label in each array with the
 * matching profile value. Nothing is written on enable itself, so the labels show profile data
 * only after one of those events fires. UpdateInterface writes the same string to every label,
 * letting one value appear on several screens.
 */
using System.Collections.Generic;
using System.Globalization;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfaceInformation : MonoBehaviour
    {

        #region Variables

        public TextMeshProUGUI[] textNamePlayer;
        public TextMeshProUGUI[] textLevel;
        public TextMeshProUGUI[] textExp;
        public TextMeshProUGUI[] textTotalMatch;
        public TextMeshProUGUI[] textTotalComplete;
        public TextMeshProUGUI[] textLastConnection;
        public TextMeshProUGUI[] textProtoCoins;
        public TextMeshProUGUI[] textMasterCoins;
        
        public static InterfaceInformation Instance{ get;  set; }
        
        #endregion

        #region Methods

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
            }
        }

        /// <summary>
        /// Requires ProfileDataManager.Instance to exist when this object is enabled; OnDisable
        /// removes the same handlers so a hidden panel is not updated.
        /// </summary>
        private void OnEnable()
        {
            ProfileDataManager.Instance.OnUpdateInfoPlayer += ChangePlayerInfo;
            ProfileDataManager.Instance.OnUpdateWalletPlayer += ChangeWalletInfo;
        }
        
        private void OnDisable()
        {
            ProfileDataManager.Instance.OnUpdateInfoPlayer -= ChangePlayerInfo;
            ProfileDataManager.Instance.OnUpdateWalletPlayer -= ChangeWalletInfo;
        }

        private void ChangeWalletInfo()
        {
            // Both coin values are formatted with the invariant culture, so their text does not
            // depend on the device locale.
            UpdateInterface(textProtoCoins, ProfileDataManager.Instance.ReturnProtoCoins().ToString(CultureInfo.InvariantCulture));
            UpdateInterface(textMasterCoins, ProfileDataManager.Instance.profile.masterCoins.ToString(CultureInfo.InvariantCulture));   
        }
        
        private void ChangePlayerInfo()
        {
            UpdateInterface(textNamePlayer, ProfileDataManager.Instance.profile.namePlayer);
            UpdateInterface(textLevel, ProfileDataManager.Instance.profile.levelUser.ToString());
            // N0 uses the current culture, with group separators and no decimals; for example,
            // 12345 shows as 12,345 under an English locale.
            UpdateInterface(textExp, ProfileDataManager.Instance.profile.expUser.ToString("N0"));
            UpdateInterface(textTotalMatch, ProfileDataManager.Instance.profile.totalMatch.ToString());
            UpdateInterface(textTotalComplete, ProfileDataManager.Instance.profile.totalComplete.ToString());
            UpdateInterface(textLastConnection, ProfileDataManager.Instance.profile.lastConnection);
        }

        /// <summary>
        /// An empty array is left untouched, while a null array throws when the foreach starts.
        /// </summary>
        private static void UpdateInterface(IEnumerable<TextMeshProUGUI> ui, string value)
        {
            foreach (var text in ui)
            {
                text.text = value;
            }
        }

        #endregion

    }

}
