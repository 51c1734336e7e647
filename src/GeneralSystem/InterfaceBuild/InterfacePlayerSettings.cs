/*
 * Drives the player-profile prompts and the notification toggle in the settings interface. On
 * Start it opens the name prompt when the stored name is null or empty and the age prompt when the
 * stored age is zero, both only outside the tutorial. It then asks ProfileDataManager to refresh
 * the whole interface. SetNamePlayer writes the input field text to the profile and stores an int
 * flag in player prefs, while ChangeNotificationPermission shows one of two notification states.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.PlayerPrefsData;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfacePlayerSettings : MonoBehaviour
    {
        //------VARIABLES------
        public static InterfacePlayerSettings Instance { get; set; }
        [SerializeField] private Image[] imageFlagContainer;
        public TMP_InputField inputName;
        [SerializeField] private InteractionFeelComponent askNameComponents;
        [SerializeField] private InteractionFeelComponent askAgeComponents;

        [Header("========= NOTIFICATIONS =======")] [SerializeField]
        private InteractionFeelComponent activeNotifications;

        [SerializeField] private InteractionFeelComponent deactivateNotifications;

        //-----METHOD ----
        private void Awake()
        {
            // The first instance to wake keeps Instance; any later one only logs an error and
            // leaves the earlier reference in place.
            if (Instance == null)
            {
                Instance = this;
                return;
            }

            GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }


        private void Start()
        {
            if (string.IsNullOrEmpty(ProfileDataManager.Instance.profile.namePlayer))
            {
                OpenAskName();
            }

            if (ProfileDataManager.Instance.profile.agePlayer == 0)
            {
                OpenAskAge();
            }

            ProfileDataManager.Instance.CallUpdateEntireInterface();
        }


        public void GetHourPlayer()
        {
        }

        /// <summary>
        /// true enables the active-notification feel and disables the inactive one; false does the
        /// reverse, so this method never leaves both shown.
        /// </summary>
        public void ChangeNotificationPermission(bool state)
        {
            if (state)
            {
                activeNotifications.EnableAction();
                deactivateNotifications.DisableAction();
            }
            else
            {
                activeNotifications.DisableAction();
                deactivateNotifications.EnableAction();
            }
        }


        public void SetNamePlayer()
        {
            ProfileDataManager.Instance.SetName(inputName.text);
            // Stores 1 under the "ProfileDataPlayer" key once the name has been passed to the
            // profile.
            PersistencePlayerPrefs.SavePrefsInt("ProfileDataPlayer", 1);
        }

        private void OpenAskName()
        {
            if (!SceneActionsManager.Instance.useTutorial)
                askNameComponents.EnableAction();
        }

        private void OpenAskAge()
        {
            if (!SceneActionsManager.Instance.useTutorial)
                askAgeComponents.EnableAction();
        }

        public void UpdateCountry()
        {
        }


        public void GetCurrentFlagUser()
        {
        }
    }
}
