/*
 * A singleton that applies langCurrent to every LocalizationComponent in langComponents at Start
 * and whenever Update sees langCurrent change. Each apply raises ConnectLocalization(true), waits
 * one frame, calls ChangeLanguage on every component, and then raises ConnectLocalization(false).
 */
using System.Collections;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.LocalizationBuild
{
    public class LocalizationManager : MonoBehaviour
    {
        public static LocalizationManager Instance { get; set; }
        public Language langCurrent;
        public LocalizationLanguage langComponents;
        private Language lastLangCurrent;

        private void Awake()
        {
            if (Instance != null)
            {
                GameLog.LogError("There are other instance for this Singleton", this.gameObject);
                return;
            }

            Instance = this;
        }

        private void Start()
        {
            CheckLanguage();
        }

        private void Update()
        {
            // Start does not set lastLangCurrent, so the first Update repeats the apply unless
            // langCurrent equals lastLangCurrent's default value.
            if (lastLangCurrent == langCurrent) return;

            CheckLanguage();
            lastLangCurrent = langCurrent;
        }

        public event System.Action<bool> ConnectLocalization;

        private void CheckLanguage()
        {
            ConnectLocalization?.Invoke(true);
            StartCoroutine(Execute(langCurrent));
        }

        private IEnumerator Execute(Language lang)
        {
            // ChangeLanguage runs one frame after the connect event. Each change starts its own
            // coroutine with the language captured at that moment.
            yield return null;

            for (int i = 0; i < langComponents.localizationGroups.Length; i++)
            {
                for (int j = 0; j < langComponents.localizationGroups[i].localizationComponents.Length; j++)
                {
                    langComponents.localizationGroups[i].localizationComponents[j].ChangeLanguage(lang);
                }
            }

            ConnectLocalization?.Invoke(false);
        }
    }
}
