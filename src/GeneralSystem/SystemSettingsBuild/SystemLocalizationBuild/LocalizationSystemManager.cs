/*
 * Holds the subtitle and speech switches, each saved as 1 or 0 through PersistencePlayerPrefs and
 * cached in a field that the getters return. Awake writes both as on for a first game launch, then
 * loads the stored values into the fields.
 */
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.PlayerPrefsData;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemLocalizationBuild
{
    public class LocalizationSystemManager : MonoBehaviour
    {
        #region Variables
        
        public static LocalizationSystemManager Instance { get; set; } 

        /// <summary>
        /// The initial true is overwritten in Awake by the stored value.
        /// </summary>
        private bool _enableSpeech = true;
        private bool _enableSubtitles = true;
       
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

            // Depends on InitializationGame.Instance being set. These writes come before the loads
            // below, so a first launch reads back true.
            if (InitializationGame.Instance.gameFirstIni)
            {
                SetSubtitle(true);
                SetSpeech(true);
            }
            
            // Any nonzero stored value counts as enabled.
            _enableSubtitles = PersistencePlayerPrefs.LoadPrefsInt("_enableSubtitles") != 0;
            _enableSpeech = PersistencePlayerPrefs.LoadPrefsInt("_enableSpeech") != 0;
        }

        #endregion
        
        #region Methods this class
        
        public bool GetStateSubTitle()
        {
            return _enableSubtitles;
        }

        public bool GetStateSpeech()
        {
            return _enableSpeech;
        }
        
        public void SetSubtitle(bool state)
        {
            var storedState = 0;
            if (state)
            {
                storedState = 1;
            }
            // Writes the store and then the field, so the getter and the stored flag agree after
            // the call.
            PersistencePlayerPrefs.SavePrefsInt("_enableSubtitles",storedState);
            _enableSubtitles = state;
        }

        public void SetSpeech(bool state)
        {
            var storedState = 0;
            if (state)
            {
                storedState = 1;
            }
            PersistencePlayerPrefs.SavePrefsInt("_enableSpeech",storedState );
            _enableSpeech = state;
        }
        
        #endregion
    }
}
