/*
 * A serializable entry naming one supported Language, with an Image field gated by useImage
 * through ConditionalProperty.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.LocalizationBuild
{
    [Serializable]
    public class LanguageSelected
    {
        public Language languageOption;
        public bool useImage;

        [ConditionalProperty(nameof(useImage))]
        public Image imageLanguage;
    }
}
