/*
 * Serializable settings for the four interaction slots that AnimatorHellStateUpdate.Execute reads.
 * Each slot has a has-flag, a name, a hidden integer id and an OptionsAnimation. Execute reads the
 * flags, options and ids, but not the name strings.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AnimationBuild
{
    [Serializable]
    public class FirstInteractionAnimation
    {
        public bool hasFirstAnimation;

        [ConditionalProperty("hasFirstAnimation")]
        public string firstAnimation;

        /// <summary>
        /// Passed to Animator.Play as a state hash. It is hidden in the inspector but still
        /// serialized, so code has to fill it.
        /// </summary>
        [HideInInspector]
        public int firstIdAnimation;

        /// <summary>
        /// In this slot only Play has an effect in Execute.
        /// </summary>
        [ConditionalProperty("hasFirstAnimation")]
        public OptionsAnimation optionsAnimation;
    }
    [Serializable]
    public class SecondInteractionAnimation
    {
        public bool hasSecondInteraction;
        
        [ConditionalProperty("hasSecondInteraction")]
        public string secondNameAnimation;

        /// <summary>
        /// Used as the parameter id for SetBool in Execute.
        /// </summary>
        [ConditionalProperty("hasSecondInteraction")]
        [HideInInspector]
        public int secondIdAnimator;

        /// <summary>
        /// In this slot only Boolean has an effect in Execute.
        /// </summary>
        [ConditionalProperty("hasSecondInteraction")]
        public OptionsAnimation optionsAnimation;
    }
    
    [Serializable]
    public class ThirdInteractionAnimation
    {
        public bool hasThirdInteraction;
        
        [ConditionalProperty("hasThirdInteraction")]
        public string thirdNameAnimation;

        /// <summary>
        /// Hidden in the inspector but still serialized.
        /// </summary>
        [ConditionalProperty("hasThirdInteraction")]
        [HideInInspector]
        public int thirdIdAnimation;
        
        [ConditionalProperty("hasThirdInteraction")]
        public OptionsAnimation optionsAnimation;
    }
    
    [Serializable]
    public class SpecialInteractionAnimation
    {
        public bool hasSpecialInteraction;
        
        [ConditionalProperty("hasSpecialInteraction")]
        public string specialNameAnimation;

        /// <summary>
        /// Used as the parameter id for SetBool, SetInteger and SetFloat in Execute.
        /// </summary>
        [ConditionalProperty("hasSpecialInteraction")]
        [HideInInspector]
        public int specialIdAnimation;
        
        /// <summary>
        /// Boolean, Integer and Floating act in Execute; Play does nothing.
        /// </summary>
        [ConditionalProperty("hasSpecialInteraction")]
        public OptionsAnimation optionsAnimation;
    }
}
