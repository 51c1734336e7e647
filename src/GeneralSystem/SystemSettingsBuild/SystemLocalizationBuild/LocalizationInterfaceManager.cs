/*
 * Keeps the subtitle and speech toggles of a settings menu in step with LocalizationSystemManager.
 * Each option has a pair of GameObjects: slot 0 is shown when the setting is off and slot 1 when
 * it is on. The pairs are refreshed on enable and after each change, which is stored through the
 * manager first.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemLocalizationBuild
{
    public class LocalizationInterfaceManager : MonoBehaviour
    {
        #region Variables
        
        /// <summary>
        /// Needs at least two entries: 0 is shown when subtitles are off, 1 when they are on.
        /// </summary>
        [Header("Subtitle Settings")]
        [SerializeField] private GameObject[] optionSubtitle;
        
        [Header("Speech Settings")]
        [SerializeField] private GameObject[] optionSpeech;
        
        public static LocalizationInterfaceManager Instance { get; set; } 

        #endregion
        
        #region Methods unity common
        
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                UtilsBuild.GameLog.LogError("Duplicate instance, please fix it",gameObject);
            }
        }

        private void OnEnable()
        {
            LoadConfigurationInterface();
        }
        
        #endregion
        
        #region Methods this class

        private void LoadConfigurationInterface()
        {
            // Example: with subtitles on, optionSubtitle[0] is hidden and optionSubtitle[1] is
            // shown.
            if (LocalizationSystemManager.Instance.GetStateSubTitle())
            {
                optionSubtitle[0].SetActive(false);
                optionSubtitle[1].SetActive(true);
            }
            else
            {
                optionSubtitle[0].SetActive(true);
                optionSubtitle[1].SetActive(false);
            }

            if (LocalizationSystemManager.Instance.GetStateSpeech())
            {
                optionSpeech[0].SetActive(false);
                optionSpeech[1].SetActive(true);
            }
            else
            {
                optionSpeech[0].SetActive(true);
                optionSpeech[1].SetActive(false);
            }
        }

        public void SetSubtitleState(bool state)
        {
            // Stored before the refresh, so LoadConfigurationInterface reads the new state.
            LocalizationSystemManager.Instance.SetSubtitle(state);
            LoadConfigurationInterface();
        }
        
        public void SetSpeechState(bool state)
        {
            LocalizationSystemManager.Instance.SetSpeech(state);
            LoadConfigurationInterface();
        }

        #endregion
    }
}
