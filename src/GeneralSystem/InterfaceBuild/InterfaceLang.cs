/*
 * Connects a label or image to a LocalizationComponent and rewrites it when a translation is
 * delivered. On enable it hooks Subscribe to LocalizationManager's ConnectLocalization event. It
 * then finds the entry for the current language, attaches SetText and SetImage to every entry,
 * calls that entry's Check and detaches the handlers again. Translations marked N/D, and missing
 * images, fall back to the first entry in the list. Text goes either to textLabel or to
 * messageDir, depending on useInMessageSystem.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.LocalizationBuild;
using RaldaLor.Scripts.GeneralSystem.MessagesBuild;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfaceLang : MonoBehaviour
    {

        #region Variables

        public LocalizationComponent localizationComponent;

        /// <summary>
        /// When true, text goes to messageDir.textArea and textLabel is not written; when false,
        /// the reverse.
        /// </summary>
        public bool useInMessageSystem;

        [ConditionalPropertyInverse(nameof(useInMessageSystem))]
        public TextMeshProUGUI textLabel;

        [ConditionalProperty(nameof(useInMessageSystem))] 
        public MessageDirectory messageDir;

        public UnityEngine.UI.Image imageLang;
        
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Without a LocalizationComponent it logs and returns before subscribing; OnDisable still
        /// removes the handler, which has no effect for a delegate that was never added.
        /// </summary>
        private void OnEnable()
        {
            if (localizationComponent == null)
            {
                GameLog.LogError("Required LocalizationComponent, please fix", gameObject);
                return;
            }
            
            LocalizationManager.Instance.ConnectLocalization += Subscribe;
            
            GetOnStart();
        }

        private void OnDisable()
        {
            LocalizationManager.Instance.ConnectLocalization -= Subscribe;
        }

        /// <summary>
        /// Handlers are attached only around the Check call of the matching entry. Subscribe(false)
        /// after the loop detaches them whether or not a match was found, so at other times they
        /// stay attached only while ConnectLocalization has last passed true.
        /// </summary>
        private void GetOnStart()
        {
            foreach(var loc in localizationComponent.Localizations)
            {
                if (loc.languageComponent != LocalizationManager.Instance.langCurrent) continue;
                Subscribe(true);
                loc.Check();
                break;
            }
            
            Subscribe(false);
        }

        /// <summary>
        /// Adds or removes SetText on Label entries and SetImage on Image entries across every
        /// localization; Audio and Conversation entries are skipped, and an unlisted type throws.
        /// </summary>
        private void Subscribe(bool subscribe)
        {
            if (subscribe)
            {
                foreach (var loc in localizationComponent.Localizations)
                { 
                    switch (loc.typeLocation)
                    {
                        case TypeLocation.Label:
                            loc.LabelLang += SetText;
                            break;
                        case TypeLocation.Image:
                            loc.SpriteLang += SetImage;
                            break;
                        case TypeLocation.Audio:
                            break;
                        case TypeLocation.Conversation:
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }   
            }
            else
            {
                foreach (var loc in localizationComponent.Localizations)
                { 
                    switch (loc.typeLocation)
                    {
                        case TypeLocation.Label:
                            loc.LabelLang -= SetText;
                            break;
                        case TypeLocation.Image:
                            loc.SpriteLang -= SetImage;
                            break;
                        case TypeLocation.Audio:
                            break;
                        case TypeLocation.Conversation:
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }   
            }
        }

        /// <summary>
        /// A missing sprite is replaced by the first entry's sprite and written back into the
        /// entry, so the fallback persists for later calls; the list must not be empty.
        /// </summary>
        private void SetImage(Localization localization)
        {
            if (localization.imageTranslate == null)
            {
                localization.imageTranslate = localizationComponent.Localizations[0].imageTranslate;
            }
            
            imageLang.sprite = localization.imageTranslate;
        }

        /// <summary>
        /// The N/D marker is replaced by the first entry's label and stored back into the entry, so
        /// the list must hold at least one localization.
        /// </summary>
        private void SetText(Localization localization)
        {
            if (localization.labelTranslate == "N/D")
            {
                localization.labelTranslate = localizationComponent.Localizations[0].labelTranslate;
            }
            
            if (useInMessageSystem)
            {
                messageDir.textArea = localization.labelTranslate;
            }
            else
            {
                textLabel.text = localization.labelTranslate;
            }
        }
        #endregion

    }


    /// <summary>
    /// Serializable grouping of target texts and images with their LocalizationComponent, so it can
    /// be edited inside another component's inspector.
    /// </summary>
    [Serializable]
    public class InterfaceLangComponent
    {

        public TextMeshProUGUI[] textAffect;

        public UnityEngine.UI.Image[] imageAffect;

        public LocalizationComponent localizationComponent;
    }
}
