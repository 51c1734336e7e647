/*
 * Stores per-action animation settings as an asset, and AwakeMethod fills them in place. For
 * Player or Npc entities, each config's NameAction is set from the matching state enum's names in
 * declaration order. Every enabled interaction slot then has its animation name turned into an
 * Animator hash id. The asset itself is changed, so every component that references it sees the
 * same names and ids after one call.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AnimationBuild
{
    [CreateAssetMenu(fileName = "Animation Hell Entity", menuName = "GameLogic/Animation/Animation Entity", order = 1)]
    public class AnimatorHellSettings : ScriptableObject
    {
        public TypeEntityState typeEntityState;
        public AnimationConfig[] animationConfigs;

        public void AwakeMethod()
        {
            if (typeEntityState == TypeEntityState.Player)
            {
                var newAnimations = System.Enum.GetNames(typeof(PlayerState));
                // Names are assigned by index, so config i gets enum name i. With four configs
                // against three PlayerState names, nothing is renamed and only a warning is
                // logged, yet the hashing below still runs.
                if (newAnimations.Length != animationConfigs.Length)
                {
                    UtilsBuild.GameLog.LogWarning("Is necesario la misma cantidad de animacion y tipos de animacion");
                }
                else
                {
                    for (var i = 0; i < newAnimations.Length; i++)
                    {
                        animationConfigs[i].NameAction = newAnimations[i];
                    }
                }
            }

            // Entity types other than Player and Npc skip renaming and keep whatever NameAction
            // the asset already holds.
            if (typeEntityState == TypeEntityState.Npc)
            {
                var newAnimationsNpc = System.Enum.GetNames(typeof(NpcState));
                if (newAnimationsNpc.Length != animationConfigs.Length)
                {
                    UtilsBuild.GameLog.LogWarning("Is necesario la misma cantidad de animacion y tipos de animacion");
                }
                else
                {
                    for (var i = 0; i < newAnimationsNpc.Length; i++)
                    {
                        animationConfigs[i].NameAction = newAnimationsNpc[i];
                    }
                }
            }

            // A slot is hashed only when its has-flag is set; a slot that is off keeps its
            // previous id. Animator.StringToHash gives the int that Animator.Play accepts, so
            // callers can play by id instead of by name.
            foreach (var config in animationConfigs)
            {

                if (config.firstInteractionAnimation.hasFirstAnimation)
                {
                    config.firstInteractionAnimation.firstIdAnimation = 
                        Animator.StringToHash(config.firstInteractionAnimation.firstAnimation);
                }

                if (config.secondInteractionAnimation.hasSecondInteraction)
                {
                    config.secondInteractionAnimation.secondIdAnimator =
                        Animator.StringToHash(config.secondInteractionAnimation.secondNameAnimation);
                }

                if (config.thirdInteractionAnimation.hasThirdInteraction)
                {
                    config.thirdInteractionAnimation.thirdIdAnimation =
                        Animator.StringToHash(config.thirdInteractionAnimation.thirdNameAnimation);
                }

                if (config.specialInteractionAnimation.hasSpecialInteraction)
                {
                    config.specialInteractionAnimation.specialIdAnimation =
                        Animator.StringToHash(config.specialInteractionAnimation.specialNameAnimation);
                }
            }
        }
    }

    [System.Serializable]
    public class AnimationConfig
    {
        [SerializeField]
        public string NameAction;
        public FirstInteractionAnimation firstInteractionAnimation;
        public SecondInteractionAnimation secondInteractionAnimation;
        public ThirdInteractionAnimation thirdInteractionAnimation;
        public SpecialInteractionAnimation specialInteractionAnimation;
    }
}
