/*
 * Tests InputReaderActions by raising actions directly on the InputConfigurations it creates and
 * collecting its events. MakeReader builds a reader in a chosen control mode and steps once. It
 * then reads the private _controls field to reach the PlayerInteractions map. The tests cover the
 * timed jump pulse, movement from Move and LeftStick, firing gated by canUseShootMechanic, and
 * world-selector stepping and accept from the gamepad buttons. They also cover Android mode, where
 * crouch comes from an on-screen button and no actions are created.
 */
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.InputPlayerBuild;
using RaldaLor.Scripts.GeneralSystem.SceneBuild.WorldSelector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Xunit;

namespace RaldaLor.Tests
{
    /// <summary>
    /// Input: actions raised on the game's InputConfigurations reach InputReaderActions' events.
    /// </summary>
    public class PlayerInputTests : GameTest
    {
        private static (InputReaderActions reader, InputConfigurations.PlayerInteractionsActions map) MakeReader(
            ControlMode mode = ControlMode.PC)
        {
            var reader = Make<InputReaderActions>(r => Set(r, "controlMode", mode));
            EngineLoop.Step(1f / 60f); // Start creates and enables the actions
            // _controls stays null in Android mode, as the last test asserts, so the map is read
            // with ?. and is null there.
            var controls = (InputConfigurations)Get(reader, "_controls");
            return (reader, controls?.PlayerInteractions);
        }

        [Fact]
        public void JumpPerformedSendsTrueThenFalseAfterThreeTenths()
        {
            var (reader, map) = MakeReader();
            var jumps = new List<bool>();
            reader.JumpEvent += jumps.Add;

            // Performed sends true at once; false follows only after 0.3 s, so nothing new arrives
            // by 0.25 s and false has arrived by 0.35 s.
            map.Jump.Raise(InputActionPhase.Performed, 1f);
            Assert.Equal(new[] { true }, jumps);

            EngineLoop.Run(0.25f);
            Assert.Equal(new[] { true }, jumps);
            EngineLoop.Run(0.1f);
            Assert.Equal(new[] { true, false }, jumps);
        }

        [Fact]
        public void MoveAndLeftStickSendTheirValueAsMovement()
        {
            // Both mode is used here, where Move and LeftStick both reach MovementValue.
            var (reader, map) = MakeReader(ControlMode.Both);
            var moves = new List<Vector2>();
            reader.MovementValue += moves.Add;

            map.Move.Raise(InputActionPhase.Performed, new Vector2(0.5f, -1f));
            map.LeftStick.Raise(InputActionPhase.Performed, new Vector2(0f, 1f));
            // A cancel raised with no value is reported as a zero vector, so listeners see the
            // stop.
            map.Move.Raise(InputActionPhase.Canceled, null);

            Assert.Equal(new[] { new Vector2(0.5f, -1f), new Vector2(0f, 1f), new Vector2(0f, 0f) }, moves);
        }

        [Fact]
        public void TriggerFiresOnPressAndReleaseOnlyWhileShootingIsAllowed()
        {
            var (reader, map) = MakeReader();
            var fires = new List<bool>();
            reader.FireEvent += fires.Add;

            // Started sends true, Performed adds nothing and Canceled sends false: one event for
            // the press and one for the release.
            map.RightTrigger.Raise(InputActionPhase.Started, 1f);
            map.RightTrigger.Raise(InputActionPhase.Performed, 1f);
            map.RightTrigger.Raise(InputActionPhase.Canceled, 0f);
            Assert.Equal(new[] { true, false }, fires);

            // With shooting turned off, the Fire action is blocked too, not only RightTrigger.
            reader.canUseShootMechanic = false;
            map.Fire.Raise(InputActionPhase.Started, 1f);
            Assert.Equal(2, fires.Count);
        }

        [Fact]
        public void ShouldersAndSouthStepAndConfirmTheWorldSelectorOncePerPressFromItsFirstOpening()
        {
            var (reader, map) = MakeReader();
            var accepts = 0;
            reader.OnAcceptEvent += () => accepts++;
            // All three worlds share one inactive loader object, so its becoming active shows that
            // the selection was confirmed.
            var loader = Inactive("loader");
            var worlds = new List<WorldSelectorComponent>();
            for (int i = 0; i < 3; i++) worlds.Add(Make<WorldSelectorComponent>(w => w.objectWorldLoader = loader));
            var selector = Make<SceneWorldSelected>(s =>
            {
                s.listWorldComponents = worlds;
                s.focusCamera = Inactive("focus");
            });

            // RightShoulder steps to index 1, LeftShoulder back to 0, and South raises
            // OnAcceptEvent once and activates the loader. Each Press runs all three phases, so
            // each press counts as one step.
            Press(map.RightShoulderButton);
            Assert.Equal(1, selector.currentWorldSelected);
            Press(map.LeftShoulderButton);
            Assert.Equal(0, selector.currentWorldSelected);
            Press(map.SouthButton);
            Assert.Equal(1, accepts);
            Assert.True(loader.activeSelf);
        }

        /// <summary>
        /// Raises a whole press: Started and Performed with value 1, then Canceled with 0.
        /// </summary>
        private static void Press(InputAction action)
        {
            action.Raise(InputActionPhase.Started, 1f);
            action.Raise(InputActionPhase.Performed, 1f);
            action.Raise(InputActionPhase.Canceled, 0f);
        }

        [Fact]
        public void AndroidModeTakesCrouchFromTheTouchButtonWithoutInputActions()
        {
            var button = Make<ButtonEventsPlayer>();
            // Android mode with buttonCrouched wired: crouch must come from the button's pointer
            // events.
            var reader = Make<InputReaderActions>(r =>
            {
                Set(r, "controlMode", ControlMode.Android);
                Set(r, "buttonCrouched", button);
            });
            EngineLoop.Step(1f / 60f);
            var crouches = new List<bool>();
            reader.CrouchEvent += crouches.Add;

            // One pointer down then up on the button gives crouch true then false.
            var data = new PointerEventData(null);
            ExecuteEvents.Execute(button.gameObject, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(button.gameObject, data, ExecuteEvents.pointerUpHandler);

            Assert.Equal(new[] { true, false }, crouches);
            Assert.Null(Get(reader, "_controls"));
            // Destroying the reader and stepping once runs its teardown within this test, in
            // Android mode.
            Object.Destroy(reader.gameObject);
            EngineLoop.Step(1f / 60f);
        }
    }
}
