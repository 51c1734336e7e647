/*
 * An asset holding one localized entry, identified by idLocalization, with one Localization per
 * language. ChangeLanguage runs Check on the entry for the requested language.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.LocalizationBuild
{
    [CreateAssetMenu(fileName = "Localization Component", menuName = "GameLogic/Lang/Localization component",
        order = 1)]
    public class LocalizationComponent : ScriptableObject
    {
        public string idLocalization;
        public List<Localization> Localizations;
        public void ChangeLanguage(Language lang)
        {
            for (int index = 0; index < Localizations.Count; index++)
            {
                // Only the first matching entry runs; with no match nothing happens.
                if (Localizations[index].languageComponent == lang)
                {
                    Localizations[index].Check();
                    break;
                }
            }
        }
    }
}
