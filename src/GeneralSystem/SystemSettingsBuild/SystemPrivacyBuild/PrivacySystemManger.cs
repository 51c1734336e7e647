/*
 * Holds the custom ads and notification switches, each saved through PersistencePlayerPrefs as 1
 * or 0 and mirrored in a public field. Awake loads both fields; the setters write the store and
 * then the field, and the getters read only the fields.
 */
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.PlayerPrefsData;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemPrivacyBuild
{
    public class PrivacySystemManger : MonoBehaviour
    {
        /// <summary>
        /// Awake overwrites this public field with the stored value, and setting it directly is not
        /// saved.
        /// </summary>
        public bool isCustomAds;
        
        public bool isEnableNotifications;
        
        public static PrivacySystemManger Instance { get; set; } 

        private void Awake()
        {
            // A later instance logs an error and still loads its own fields, while Instance keeps
            // the first.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it",gameObject);
            }

            // Any stored value other than 0 counts as enabled; a missing one reads 0.
            isCustomAds = PersistencePlayerPrefs.LoadPrefsInt("isCustomAds") != 0;
            isEnableNotifications = PersistencePlayerPrefs.LoadPrefsInt("isEnableNotifications") != 0;
        }
        
        public bool GetStateNotifications()
        {
            return isEnableNotifications;
        }

        public bool GetStateCustomAds()
        {
            return isCustomAds;
        }
        
        public void SetNotifications(bool state)
        {
            var storedState = 0;
            if (state)
            {
                storedState = 1;
            }
            // Example: SetNotifications(true) stores 1 and sets isEnableNotifications to true.
            PersistencePlayerPrefs.SavePrefsInt("isEnableNotifications",storedState);
            isEnableNotifications = state;
        }
        
        public void SetCustomAds(bool state)
        {
            var storedState = 0;
            if (state)
            {
                storedState = 1;
            }
            PersistencePlayerPrefs.SavePrefsInt("isCustomAds",storedState);
            isCustomAds = state;
        }
    }
}
