/*
 * An asset that groups localization components under one id, set up in the Inspector.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.LocalizationBuild
{
    [CreateAssetMenu(fileName = "Localization Group", menuName = "GameLogic/Lang/Localization group", order = 1)]
    public class LocalizationGroup : ScriptableObject
    {
        public string idGroup;
        public LocalizationComponent[] localizationComponents;
    }
}
