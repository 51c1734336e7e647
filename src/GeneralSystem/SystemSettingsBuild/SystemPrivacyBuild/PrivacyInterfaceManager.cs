/*
 * Keeps the privacy settings screen in step with the notification and custom ads state stored by
 * PrivacySystemManger. Each setting has a pair of objects, and one of each pair is shown: index 1
 * when the setting is on, index 0 when it is off. The screen is redrawn on every enable and after
 * each setter writes the new state through to the manager.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemPrivacyBuild
{
    public class PrivacyInterfaceManager : MonoBehaviour
    {
        public static PrivacyInterfaceManager Instance { get; set; }
        
        [Header("Notifications Settings")]
        [SerializeField] private GameObject[] optionNotifications;
        
        [Header("Custom Ads Settings")]
        [SerializeField] private GameObject[] optionCustomAds;
        
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it",gameObject);
            }
        }

        private void OnEnable()
        {
            LoadConfigurationInterface();
        }

        /// <summary>
        /// Reads the state back from the manager instead of using a passed value, so the display
        /// shows what the manager stores. Each array needs at least two elements.
        /// </summary>
        private void LoadConfigurationInterface()
        {
            if (PrivacySystemManger.Instance.GetStateNotifications())
            {
                optionNotifications[0].SetActive(false);
                optionNotifications[1].SetActive(true);
            }
            else
            {
                optionNotifications[0].SetActive(true);
                optionNotifications[1].SetActive(false);
            }
            if (PrivacySystemManger.Instance.GetStateCustomAds())
            {
                optionCustomAds[0].SetActive(false);
                optionCustomAds[1].SetActive(true);
            }
            else
            {
                optionCustomAds[0].SetActive(true);
                optionCustomAds[1].SetActive(false);
            }
        }
        
        public void SetNotificationState(bool state)
        {
            PrivacySystemManger.Instance.SetNotifications(state);
            LoadConfigurationInterface();
        }
        
        public void SetCustomAdsState(bool state)
        {
            PrivacySystemManger.Instance.SetCustomAds(state);
            LoadConfigurationInterface();
        }
       
    }
}
