/*
 * An asset holding the supported languages and all localization groups. AwakeFunctions checks each
 * LocalizationComponent: its entries must list the same languages as languageSupported, in the
 * same order. A component that differs is rebuilt with one fresh entry per supported language. The
 * payload of any old entry with the same language is copied over, and the rest get the "N/D"
 * marker or a null sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.LocalizationBuild
{
    [CreateAssetMenu(fileName = "LocalizationLang", menuName = "GameLogic/Lang/Localization lang", order = 1)]
    public class LocalizationLanguage : ScriptableObject
    {
        public LanguageSelected[] languageSupported;
        public LocalizationGroup[] localizationGroups;

        public void AwakeFunctions()
        {
            for (int i = 0; i < localizationGroups.Length; i++)
            {
                for (int j = 0; j < localizationGroups[i].localizationComponents.Length; j++)
                {
                    // Languages are collected in entry order, so the position-by-position check
                    // below also catches reordering.
                    List<Language> languages = new List<Language>();
                    for (int k = 0; k < localizationGroups[i].localizationComponents[j].Localizations.Count; k++)
                    {
                        languages.Add(localizationGroups[i].localizationComponents[j].Localizations[k]
                            .languageComponent);
                    }

                    // A count mismatch, such as 3 supported languages but 2 entries, rebuilds at
                    // once and skips the order check.
                    if (languageSupported.Length != languages.Count)
                    {
                        RebuildComponentLang(localizationGroups[i].localizationComponents[j]);
                        continue;
                    }

                    // With supported [A, B] and entries [B, A], position 0 differs and the
                    // component is rebuilt to [A, B]. The loop keeps comparing against the old
                    // list, so position 1 triggers a second rebuild that gives the same result.
                    for (int k = 0; k < languageSupported.Length; k++)
                    {
                        if (languageSupported[k].languageOption != languages[k])
                        {
                            RebuildComponentLang(localizationGroups[i].localizationComponents[j]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first entry sets the type for all new entries, so the component needs at least one
        /// entry; an empty list throws at Localizations[0].
        /// </summary>
        private void RebuildComponentLang(LocalizationComponent component)
        {
            TypeLocation locationType = component.Localizations[0].typeLocation;
            // Old entries are copied out before Clear, because the same list is refilled below.
            List<Localization> locs = new List<Localization>();
            foreach (Localization loc in component.Localizations)
            {
                locs.Add(loc);
            }

            component.Localizations.Clear();

            for (int i = 0; i < languageSupported.Length; i++)
            {
                // These are new objects, so handlers attached to the old entries are not carried
                // over, and idObject starts at 0.
                Localization loc = new Localization()
                {
                    languageComponent = languageSupported[i].languageOption,

                    typeLocation = locationType
                };
                switch (locationType)
                {
                    case TypeLocation.Label:
                        loc.useLabel = true;
                        loc.labelTranslate = "N/D";
                        break;
                    case TypeLocation.Audio:
                        loc.useAudio = true;
                        loc.audioPathTranslate = "N/D";
                        break;
                    case TypeLocation.Conversation:
                        loc.useConversation = true;
                        loc.conversationTranslate = "N/D";
                        break;
                    case TypeLocation.Image:
                        loc.useImage = true;
                        loc.imageTranslate = null;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // If several old entries share the language, the last one's payload wins; an
                // unmatched language keeps its default.
                for (int j = 0; j < locs.Count; j++)
                {
                    if (locs[j].languageComponent != loc.languageComponent) continue;
                    
                    switch (loc.typeLocation)
                    {
                        case TypeLocation.Label:
                            loc.labelTranslate = locs[j].labelTranslate;
                            break;
                        case TypeLocation.Audio:
                            loc.audioPathTranslate = locs[j].audioPathTranslate;
                            break;
                        case TypeLocation.Conversation:
                            loc.conversationTranslate = locs[j].conversationTranslate;
                            break;
                        case TypeLocation.Image:
                            loc.imageTranslate = locs[j].imageTranslate;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }

                component.Localizations.Add(loc);
            }
        }
    }
}
