/*
 * Routes localization events to UI elements while LocalizationManager applies a language. The
 * manager raises ConnectLocalization(true), calls ChangeLanguage on its components, and then
 * raises ConnectLocalization(false). Between those two calls, each Label entry's LabelLang points
 * at SetText and each Image entry's SpriteLang points at SetImage. Each entry is tagged with the
 * index of its owning InterfaceLangComponent, so a handler knows which textAffect or imageAffect
 * array to update.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.LocalizationBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfaceBankComponents : MonoBehaviour
    {
        [SerializeField] private InterfaceLangComponent[] interfaceLangComponents;

        /// <summary>
        /// LocalizationManager.Instance must be set before this enables. While the object is
        /// disabled it misses ConnectLocalization, and its elements are not updated.
        /// </summary>
        private void OnEnable()
        {
            LocalizationManager.Instance.ConnectLocalization += Subscribe;
        }

        private void OnDisable()
        {
            LocalizationManager.Instance.ConnectLocalization -= Subscribe;
        }

        /// <summary>
        /// true adds the handlers and stores the owner index in idObject; false removes them and
        /// resets idObject to -1. Audio and Conversation entries get only the index and no handler.
        /// Any unlisted TypeLocation throws.
        /// </summary>
        private void Subscribe(bool subscribe)
        {
            if (subscribe)
            {
                for (int i = 0; i < interfaceLangComponents.Length; i++)
                {
                    for (int k = 0; k < interfaceLangComponents[i].localizationComponent.Localizations.Count; k++)
                    {
                        var loc = interfaceLangComponents[i].localizationComponent.Localizations[k];

                        // For example, every entry of interfaceLangComponents[2] gets idObject 2.
                        // The handlers use that number both to pick the owner and to find the
                        // owner's first entry as a fallback.
                        loc.idObject = i;

                        switch (loc.typeLocation)
                        {
                            case TypeLocation.Audio:
                                break;
                            case TypeLocation.Conversation:
                                break;
                            case TypeLocation.Label:
                                loc.LabelLang += SetText;
                                break;
                            case TypeLocation.Image:
                                loc.SpriteLang += SetImage;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < interfaceLangComponents.Length; i++)
                {
                    for (int k = 0; k < interfaceLangComponents[i].localizationComponent.Localizations.Count; k++)
                    {
                        var loc = interfaceLangComponents[i].localizationComponent.Localizations[k];

                        // -1 matches no index in the SetText and SetImage loops.
                        loc.idObject = -1;

                        switch (loc.typeLocation)
                        {
                            case TypeLocation.Audio:
                                break;
                            case TypeLocation.Conversation:
                                break;
                            case TypeLocation.Label:
                                loc.LabelLang -= SetText;
                                break;
                            case TypeLocation.Image:
                                loc.SpriteLang -= SetImage;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An entry without a sprite takes the sprite of its owner's Localizations[0] and keeps it
        /// in its own field, so later calls see it as set. Every Image in that owner's imageAffect
        /// then gets the sprite.
        /// </summary>
        private void SetImage(Localization localization)
        {
            if (localization.imageTranslate == null)
            {
                localization.imageTranslate =
                    interfaceLangComponents[localization.idObject].localizationComponent.Localizations[0].imageTranslate;
            }

            // Each owner is visited, but work happens only where i equals idObject, so at most one
            // owner is updated.
            for (int i = 0; i < interfaceLangComponents.Length; i++)
            {
                if (localization.idObject != i) continue;

                for (int j = 0; j < interfaceLangComponents[i].imageAffect.Length; j++)
                {
                    interfaceLangComponents[i].imageAffect[j].sprite = localization.imageTranslate;
                }
            }
        }

        /// <summary>
        /// Same pattern for text: the "N/D" marker that RebuildComponentLang writes for labels is
        /// replaced by the first entry's label. The resulting string then goes to every text in the
        /// owner's textAffect.
        /// </summary>
        private void SetText(Localization localization)
        {
            if (localization.labelTranslate == "N/D")
            {
                localization.labelTranslate =
                    interfaceLangComponents[localization.idObject].localizationComponent.Localizations[0].labelTranslate;
            }

            for (int i = 0; i < interfaceLangComponents.Length; i++)
            {
                if (localization.idObject != i) continue;

                for (int j = 0; j < interfaceLangComponents[i].textAffect.Length; j++)
                {
                    interfaceLangComponents[i].textAffect[j].text = localization.labelTranslate;
                }
            }
        }
    }
}
