/*
 * Drives one Animator from the AnimationConfig entries in animatorHellSettings. Start runs
 * animatorHellSettings.AwakeMethod, and Execute then picks a config by index and checks its slots
 * in order: first, second, third, then special when requested. In each slot only some option types
 * act, the others match and do nothing, and a value outside the enum throws. valueOptions carries
 * the argument as a string, read as "1" for true or parsed as an int or float.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using JetBrains.Annotations;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AnimationBuild
{
    public class AnimatorHellStateUpdate : MonoBehaviour
    {
        [SerializeField] private EntityState entityState; // Store the current entity state
        public AnimatorHellSettings animatorHellSettings; // Settings for the animator state
        
        [SerializeField] private Animator animatorCurrent; // Reference to the current animator component

        private void Awake()
        {
            // Only logs; the component stays enabled, and the animator calls in Execute need this
            // reference.
            if (animatorCurrent == null)
            {
                GameLog.LogError("The animatorCurrent is empty, please fill.", gameObject);
            }
        }

        private void Start()
        {
            // Runs in Start, after the Awake methods of the scene's objects have run.
            animatorHellSettings.AwakeMethod();
        }

        /// <summary>
        /// Executes the animation update for the given settings and state.
        /// </summary>
        /// <param name="idAnimatorHellSettings">ID of the animator settings.</param>
        /// <param name="execute">Flag to determine if the animation should execute.</param>
        /// <param name="valueOptions">Additional options for the animation.</param>
        /// <param name="specialAnimation">Flag to indicate special animation.</param>
        public void Execute(int idAnimatorHellSettings, bool execute, [CanBeNull] string valueOptions, bool specialAnimation = false)
        {
            // An index outside animationConfigs throws before any animator call is made.
            AnimationConfig currentSettings = animatorHellSettings.animationConfigs[idAnimatorHellSettings];
            // In the first slot only Play acts, and only when execute is true; the other options
            // do nothing.
            if (currentSettings.firstInteractionAnimation.hasFirstAnimation)
            {
                switch (currentSettings.firstInteractionAnimation.optionsAnimation)
                {
                    case OptionsAnimation.Boolean:
                        break;
                    case OptionsAnimation.Integer:
                        break;
                    case OptionsAnimation.Floating:
                        break;
                    case OptionsAnimation.Play:
                        if (execute)
                        {
                            // Animator.Play with an int expects a state name hash, so
                            // firstIdAnimation must hold that hash.
                            animatorCurrent.Play(currentSettings.firstInteractionAnimation.firstIdAnimation);
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // In the second slot only Boolean acts, and it ignores execute.
            if (currentSettings.secondInteractionAnimation.hasSecondInteraction)
            {
                switch (currentSettings.secondInteractionAnimation.optionsAnimation)
                {
                    case OptionsAnimation.Play:
                        break;
                    case OptionsAnimation.Integer:
                        break;
                    case OptionsAnimation.Floating:
                        break;
                    case OptionsAnimation.Boolean:
                        // The value is true only for exactly "1"; null, "0" or "true" all set
                        // false.
                        animatorCurrent.SetBool(currentSettings.secondInteractionAnimation.secondIdAnimator, valueOptions == "1");
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // No case in this switch changes the animator; it can only throw for a value outside
            // the enum.
            if (currentSettings.thirdInteractionAnimation.hasThirdInteraction)
            {
                switch (currentSettings.secondInteractionAnimation.optionsAnimation)
                {
                    case OptionsAnimation.Play:
                        break;
                    case OptionsAnimation.Boolean:
                        break;
                    case OptionsAnimation.Integer:
                        break;
                    case OptionsAnimation.Floating:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // The special slot is read only when the caller asks for it and the config enables it.
            // Boolean follows the "1" rule; Play does nothing.
            if (specialAnimation)
            {
                if (currentSettings.specialInteractionAnimation.hasSpecialInteraction)
                {
                    switch (currentSettings.specialInteractionAnimation.optionsAnimation)
                    {
                        case OptionsAnimation.Play:
                            break;
                        case OptionsAnimation.Boolean:
                            animatorCurrent.SetBool(currentSettings.specialInteractionAnimation.specialIdAnimation, valueOptions == "1");
                            break;
                        case OptionsAnimation.Integer:
                            // A null value is skipped with no log. Any other value must be an
                            // integer string, because Int32.Parse throws on text such as "2.5".
                            if (valueOptions != null)
                                animatorCurrent.SetInteger(currentSettings.specialInteractionAnimation.specialIdAnimation,
                                    Int32.Parse(valueOptions));
                            break;
                        case OptionsAnimation.Floating:
                            // float.Parse uses the current culture, so valueOptions must use that
                            // culture's decimal separator. Unlike Integer, a null value here logs
                            // an error.
                            if (valueOptions != null)
                                animatorCurrent.SetFloat(currentSettings.specialInteractionAnimation.specialIdAnimation,
                                    float.Parse(valueOptions));
                            else
                                GameLog.LogError("The value specialInteraction is null", gameObject);
                                
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }
        
    }
}
