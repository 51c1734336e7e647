/*
 * Checks that AnimatorHellStateUpdate.Execute sets each animator boolean under its own name. It
 * uses player settings whose second and special interactions are both of the Boolean kind, named
 * "moving" and "dashing".
 */
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.AnimationBuild;
using UnityEngine;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>Animator settings applied by AnimatorHellStateUpdate (AnimationBuild).</summary>
    public class AnimationTests : GameTest
    {
        [Fact]
        public void SecondAndSpecialBooleansSetTheirOwnParameters()
        {
            var animator = Make<Animator>();
            var settings = ScriptableObject.CreateInstance<AnimatorHellSettings>();
            settings.typeEntityState = TypeEntityState.Player;
            settings.animationConfigs = new[]
            {
                new AnimationConfig
                {
                    firstInteractionAnimation = new FirstInteractionAnimation(),
                    secondInteractionAnimation = new SecondInteractionAnimation
                        { hasSecondInteraction = true, secondNameAnimation = "moving", optionsAnimation = OptionsAnimation.Boolean },
                    thirdInteractionAnimation = new ThirdInteractionAnimation(),
                    specialInteractionAnimation = new SpecialInteractionAnimation
                        { hasSpecialInteraction = true, specialNameAnimation = "dashing", optionsAnimation = OptionsAnimation.Boolean },
                },
            };
            var state = Make<AnimatorHellStateUpdate>(s =>
            {
                s.animatorHellSettings = settings;
                // animatorCurrent is set by reflection through the test base's Set helper, so
                // Execute works on this animator.
                Set(s, "animatorCurrent", animator);
            });
            EngineLoop.Step(0.02f);

            state.Execute(0, true, "1", specialAnimation: true);

            // The Animator's private _bools table is read by reflection; its keys are the hashes
            // that Animator.StringToHash gives for the parameter names.
            var bools = (Dictionary<int, bool>)Get(animator, "_bools");
            Assert.True(bools[Animator.StringToHash("moving")]);
            // GetValueOrDefault turns a missing key into false, so a parameter that was never set
            // fails the assertion; the indexer on the line above would throw instead.
            Assert.True(bools.GetValueOrDefault(Animator.StringToHash("dashing")));
        }
    }
}
