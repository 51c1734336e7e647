/*
 * One translation entry for one Language. typeLocation decides which payload is used and which
 * event Check raises. Label and Image events pass the whole entry, so handlers can read idObject
 * and rewrite the payload; Conversation and Audio events pass only the string.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.LocalizationBuild
{
    [Serializable]
    public class Localization
    {
        public Language languageComponent;
        public TypeLocation typeLocation;
        public bool useLabel;

        [ConditionalProperty(nameof(useLabel))]
        public string labelTranslate;
        public bool useConversation;

        [ConditionalProperty(nameof(useConversation))]
        [TextArea]
        public string conversationTranslate;
        public bool useImage;

        [ConditionalProperty(nameof(useImage))]
        public Sprite imageTranslate;
        public bool useAudio;

        [ConditionalProperty(nameof(useAudio))]
        public string audioPathTranslate;

        /// <summary>
        /// Set at run time by InterfaceBankComponents to the owner's index, or to -1 when detached,
        /// and hidden from the inspector.
        /// </summary>
        [HideInInspector] public int idObject;

        public event Action<Localization> LabelLang;
        public event Action<string> ConversationLang;
        public event Action<Localization> SpriteLang;
        public event Action<string> AudioLang;

        /// <summary>
        /// Raises at most one event, chosen by typeLocation. An event with no subscribers is
        /// skipped, and an unlisted type throws.
        /// </summary>
        public void Check()
        {
            switch (typeLocation)
            {
                case TypeLocation.Label:
                    LabelLang?.Invoke(this);
                    break;
                case TypeLocation.Audio:
                    AudioLang?.Invoke(audioPathTranslate);
                    break;
                case TypeLocation.Conversation:
                    ConversationLang?.Invoke(conversationTranslate);
                    break;
                case TypeLocation.Image:
                    SpriteLang?.Invoke(this);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
