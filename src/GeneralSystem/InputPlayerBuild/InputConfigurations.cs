using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;

namespace RaldaLor.Scripts.GeneralSystem.InputPlayerBuild
{
    /// <summary>
    /// The game's input actions, one map (PlayerInteractions) with one action per handler of
    /// IPlayerInteractionsActions. Every phase of an action (started, performed, canceled) goes to
    /// the matching handler of the callbacks set with SetCallbacks, while the map is enabled.
    /// </summary>
    public class InputConfigurations
    {
        /// <summary>
        /// The actions are created with the object and start disabled, so nothing is forwarded
        /// until Enable is called.
        /// </summary>
        public PlayerInteractionsActions PlayerInteractions { get; } = new PlayerInteractionsActions();

        public class PlayerInteractionsActions
        {
            public InputAction Move { get; } = new InputAction("Move");
            public InputAction MoveCamera { get; } = new InputAction("MoveCamera");
            public InputAction Jump { get; } = new InputAction("Jump");
            public InputAction Crouch { get; } = new InputAction("Crouch");
            public InputAction InteractionObject { get; } = new InputAction("InteractionObject");
            public InputAction Aim { get; } = new InputAction("Aim");
            public InputAction Fire { get; } = new InputAction("Fire");
            public InputAction WeaponMenu { get; } = new InputAction("WeaponMenu");
            public InputAction LeftStick { get; } = new InputAction("LeftStick");
            public InputAction RightStick { get; } = new InputAction("RightStick");
            public InputAction SouthButton { get; } = new InputAction("SouthButton");
            public InputAction WestButton { get; } = new InputAction("WestButton");
            public InputAction EastButton { get; } = new InputAction("EastButton");
            public InputAction NorthButton { get; } = new InputAction("NorthButton");
            public InputAction LeftShoulderButton { get; } = new InputAction("LeftShoulderButton");
            public InputAction RightShoulderButton { get; } = new InputAction("RightShoulderButton");
            public InputAction LeftTrigger { get; } = new InputAction("LeftTrigger");
            public InputAction RightTrigger { get; } = new InputAction("RightTrigger");
            public InputAction OptionsButton { get; } = new InputAction("OptionsButton");
            public InputAction ShareButton { get; } = new InputAction("ShareButton");
            public InputAction DirectionUi { get; } = new InputAction("DirectionUi");
            public InputAction AnyKeyAndButton { get; } = new InputAction("AnyKeyAndButton");

            private readonly List<InputAction> _actions = new List<InputAction>();
            private IPlayerInteractionsActions _callbacks;

            public PlayerInteractionsActions()
            {
                // Each action must be bound exactly once. Binding it twice would forward every
                // phase twice and list the action twice in _actions.
                Bind(Move, (handler, context) => handler.OnMove(context));
                Bind(MoveCamera, (handler, context) => handler.OnMoveCamera(context));
                Bind(Jump, (handler, context) => handler.OnJump(context));
                Bind(Crouch, (handler, context) => handler.OnCrouch(context));
                Bind(InteractionObject, (handler, context) => handler.OnInteractionObject(context));
                Bind(Aim, (handler, context) => handler.OnAim(context));
                Bind(Fire, (handler, context) => handler.OnFire(context));
                Bind(WeaponMenu, (handler, context) => handler.OnWeaponMenu(context));
                Bind(LeftStick, (handler, context) => handler.OnLeftStick(context));
                Bind(RightStick, (handler, context) => handler.OnRightStick(context));
                Bind(SouthButton, (handler, context) => handler.OnSouthButton(context));
                Bind(WestButton, (handler, context) => handler.OnWestButton(context));
                Bind(EastButton, (handler, context) => handler.OnEastButton(context));
                Bind(NorthButton, (handler, context) => handler.OnNorthButton(context));
                Bind(LeftShoulderButton, (handler, context) => handler.OnLeftShoulderButton(context));
                Bind(RightShoulderButton, (handler, context) => handler.OnRightShoulderButton(context));
                Bind(LeftTrigger, (handler, context) => handler.OnLeftTrigger(context));
                Bind(RightTrigger, (handler, context) => handler.OnRightTrigger(context));
                Bind(OptionsButton, (handler, context) => handler.OnOptionsButton(context));
                Bind(ShareButton, (handler, context) => handler.OnShareButton(context));
                Bind(DirectionUi, (handler, context) => handler.OnDirectionUi(context));
                Bind(AnyKeyAndButton, (handler, context) => handler.OnAnyKeyAndButton(context));
            }

            /// <summary>
            /// Replaces the handler that receives the actions' callbacks; null stops forwarding.
            /// </summary>
            public void SetCallbacks(IPlayerInteractionsActions instance)
            {
                // The new instance replaces the old one; it is not added alongside it, so only one
                // handler receives callbacks at a time.
                _callbacks = instance;
            }

            public void Enable()
            {
                foreach (var action in _actions)
                {
                    action.Enable();
                }
            }

            /// <summary>
            /// The handler stays set after Disable, so a later Enable resumes forwarding to the
            /// same instance.
            /// </summary>
            public void Disable()
            {
                foreach (var action in _actions)
                {
                    action.Disable();
                }
            }

            private void Bind(InputAction action, Action<IPlayerInteractionsActions, InputAction.CallbackContext> call)
            {
                // The lambda reads the _callbacks field each time an event fires rather than
                // capturing it at Bind time, so SetCallbacks takes effect on the next event
                // without rebinding. While it is null, events are dropped.
                Action<InputAction.CallbackContext> forward = context =>
                {
                    if (_callbacks != null)
                    {
                        call(_callbacks, context);
                    }
                };
                // One delegate serves all three phases, so every handler receives started,
                // performed and canceled alike and must read context.phase (or
                // context.started/performed/canceled) to tell them apart.
                action.started += forward;
                action.performed += forward;
                action.canceled += forward;
                // The action joins _actions only here, so an action that is never passed to Bind
                // is never enabled or disabled by this map.
                _actions.Add(action);
            }
        }

        /// <summary>
        /// Adding an action means adding a method here, a property above and a Bind line in the
        /// constructor; every implementer must then supply the new method.
        /// </summary>
        public interface IPlayerInteractionsActions
        {
            void OnMove(InputAction.CallbackContext context);
            void OnMoveCamera(InputAction.CallbackContext context);
            void OnJump(InputAction.CallbackContext context);
            void OnCrouch(InputAction.CallbackContext context);
            void OnInteractionObject(InputAction.CallbackContext context);
            void OnAim(InputAction.CallbackContext context);
            void OnFire(InputAction.CallbackContext context);
            void OnWeaponMenu(InputAction.CallbackContext context);
            void OnLeftStick(InputAction.CallbackContext context);
            void OnRightStick(InputAction.CallbackContext context);
            void OnSouthButton(InputAction.CallbackContext context);
            void OnWestButton(InputAction.CallbackContext context);
            void OnEastButton(InputAction.CallbackContext context);
            void OnNorthButton(InputAction.CallbackContext context);
            void OnLeftShoulderButton(InputAction.CallbackContext context);
            void OnRightShoulderButton(InputAction.CallbackContext context);
            void OnLeftTrigger(InputAction.CallbackContext context);
            void OnRightTrigger(InputAction.CallbackContext context);
            void OnOptionsButton(InputAction.CallbackContext context);
            void OnShareButton(InputAction.CallbackContext context);
            void OnDirectionUi(InputAction.CallbackContext context);
            void OnAnyKeyAndButton(InputAction.CallbackContext context);
        }
    }
}
