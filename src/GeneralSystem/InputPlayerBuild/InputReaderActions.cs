/*
 * Turns player input into C# events for gameplay and UI listeners. Awake publishes the component
 * as Instance. Start uses controlMode to pick a setup: PC and Both build the InputConfigurations
 * actions and register this object as the handler of the PlayerInteractions map, while Android
 * hooks the crouch touch button. OnDestroy disables the map in the modes that built it. The
 * generated map calls the On* methods, and most of them turn an input phase into a bool, with
 * started raising true and canceled raising false. Jump uses performed with a timed reset instead,
 * and some buttons also raise Accept, Prior and Next while nextAndPriorOption is set.
 */
using System;
using System.Collections;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.InputSystem;

namespace RaldaLor.Scripts.GeneralSystem.InputPlayerBuild
{
	public class InputReaderActions : MonoBehaviour, InputConfigurations.IPlayerInteractionsActions
	{
		public event Action<Vector2> MovementValue;
		public event Action<Vector2> DirectionUi;
		public event Action<Vector2> MoveCamera;
		public event Action<bool> JumpEvent;
		public event Action<bool> DashEvent;
		public event Action<bool> PunchEvent;
		public event Action<bool> RunEvent;
		public event Action<bool> CrouchEvent;
		public event Action<bool> InteractionObjectEvent;
		public event Action<bool> AimEvent;
		public event Action<bool> FireEvent;
		public event Action<bool> WeaponMenuEvent;
		public event Action<bool> OptionMenuEvent;
		public event Action OnNextEvent;
		public event Action OnPriorEvent;
		public event Action OnAcceptEvent;
		public event Action<bool> AnyButtonAndKeyPress;

		
		#region Variables
		
		/// <summary>
		/// Each Awake overwrites Instance, so with several readers the last one to wake is the one
		/// published.
		/// </summary>
		public static InputReaderActions Instance { get; set; }

		[HideInInspector] public bool canUseShootMechanic = true;
		/// <summary>
		/// When true, the south, left shoulder and right shoulder buttons also raise OnAcceptEvent,
		/// OnPriorEvent and OnNextEvent on their started phase.
		/// </summary>
		public bool nextAndPriorOption;
		
		[SerializeField] private ControlMode controlMode;
		public Vector2 ValueJoystick;
		
		[Header("Touch Screen Config")] 
		[SerializeField] private ButtonEventsPlayer buttonCrouched;
		public bool stateOptionMenu;
        /// <summary>
        /// Only exists in PC and Both modes; Android leaves it null, which is why OnDestroy does
        /// not touch it in that mode.
        /// </summary>
        private InputConfigurations _controls;

		#endregion Variables
		
		#region Unity Callbacks

		private void Awake()
		{
			Instance = this;
		}
		
		private void Start()
		{
			// Any controlMode outside the three cases throws here, and the same switch in
			// OnDestroy throws again on teardown.
			switch (controlMode)
			{
				case ControlMode.PC:
					_controls = new InputConfigurations();
					// SetCallbacks routes each action of the map to this object's matching On*
					// method; Enable must follow before any callback arrives.
					_controls.PlayerInteractions.SetCallbacks(this);
					_controls.PlayerInteractions.Enable();
					break;
				
				case ControlMode.Android:
					// Android mode needs buttonCrouched assigned: pointer down raises crouch true
					// and pointer up raises false.
					buttonCrouched.onPointerDown += CrouchedButtonDown;
					buttonCrouched.onPointerUp += CrouchedButtonUp;
					
					break;
				
				case ControlMode.Both:
					_controls = new InputConfigurations();
					_controls.PlayerInteractions.SetCallbacks(this);
					_controls.PlayerInteractions.Enable();
					
					break;
				
				default:
					throw new ArgumentOutOfRangeException();
			}
			
		}
		
		private void OnEnable()
		{
			// OnEnable runs before Start, so a missing crouch button is reported before the
			// Android setup subscribes to it.
			if (buttonCrouched == null)
			{
				GameLog.LogWarning($"The Button to set is Empty, please verified",null);
			}
		}

		private void OnDestroy()
		{
			switch (controlMode)
			{
				case ControlMode.PC:
					_controls.PlayerInteractions.Disable();
					break;
				
				case ControlMode.Android:
					break;
				
				case ControlMode.Both:
					_controls.PlayerInteractions.Disable();
					break;
				
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		#endregion Unity Callbacks
		
		#region Events
		
		private void CrouchedButtonUp()
		{
			CrouchEvent?.Invoke(false);
		}

		private void CrouchedButtonDown()
		{
			CrouchEvent?.Invoke(true);
		}
		

		#endregion Events

		#region Callbacks

		public void OnMove(InputAction.CallbackContext context)
		{
			MovementValue?.Invoke(context.ReadValue<Vector2>());
		}

		public void OnMoveCamera(InputAction.CallbackContext context)
		{
			MoveCamera?.Invoke(context.ReadValue<Vector2>());
		}

		public void OnJump(InputAction.CallbackContext context)
		{
			// Unlike the other buttons this keys on performed: performed raises true and starts a
			// 0.3 s coroutine that raises false, while started and canceled both raise false. A
			// normal press therefore gives false (started), true (performed), false (canceled on
			// release) and one more false from the timer.
			switch (context.performed)
			{
				case false:
					JumpEvent?.Invoke(false);
					break;
				
				case true:
					JumpEvent?.Invoke(true);
					// The current JumpEvent delegate is passed by value, so a listener added
					// during the 0.3 s wait does not receive the reset false.
					StartCoroutine(ResetButton(JumpEvent));
					break;
			}
		}

		/// <summary>
		/// Touch path for jump: it gives the same true followed by a delayed false, without any
		/// input phase.
		/// </summary>
		public void OnJumpFromTouch()
		{
			JumpEvent?.Invoke(true);
			StartCoroutine(ResetButton(JumpEvent));
		}

		/// <summary>
		/// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the reset false is held
		/// back until time runs again.
		/// </summary>
		IEnumerator ResetButton(Action<bool> action)
		{
			yield return new WaitForSeconds(0.3f);
			
			action?.Invoke(false);

		}
		
		/// <summary>
		/// OnDash and OnPunch take a plain bool. The button handlers pass context.started, so
		/// listeners get true on the started phase and false on performed and canceled.
		/// </summary>
		public void OnDash(bool pressed)
		{
			DashEvent?.Invoke(pressed);
		}

		public void OnPunch(bool pressed)
		{
			PunchEvent?.Invoke(pressed);
		}

		private void OnRun(bool option)
		{
			RunEvent?.Invoke(option);
		}

		public void OnCrouch(InputAction.CallbackContext context)
		{
			// Started raises true, canceled raises false and performed raises nothing.
			// OnInteractionObject, OnAim, OnFire, OnWeaponMenu and OnAnyKeyAndButton follow the
			// same pattern.
			switch (context.started)
			{
				case true:
					CrouchEvent?.Invoke(true);
					break;
				
				default:
					if(context.canceled)
						CrouchEvent?.Invoke(false);
					break;
			}
		}

		public void OnInteractionObject(InputAction.CallbackContext context)
		{
			switch (context.started)
			{
				case true:
					InteractionObjectEvent?.Invoke(true);
					break;
				default:
					if(context.canceled)
						InteractionObjectEvent?.Invoke(false);
					break;
			}
		}

		public void OnAim(InputAction.CallbackContext context)
		{
			// While canUseShootMechanic is false the call returns before any event, including on
			// the canceled phase, so a release during that time reaches no listener.
			if (!canUseShootMechanic)
				return;
			
			switch (context.started)
			{
				case true:
					AimEvent?.Invoke(true);
					break;
				default:
					if(context.canceled)
						AimEvent?.Invoke(false);
					break;
			}
		}

		public void OnFire(InputAction.CallbackContext context)
		{
			if (!canUseShootMechanic)
				return;

			switch (context.started)
			{
				case true:
					FireEvent?.Invoke(true);
					break;
				default:
					if(context.canceled)
						FireEvent?.Invoke(false);
					break;
			}
		}

		public void OnWeaponMenu(InputAction.CallbackContext context)
		{
			switch (context.started)
			{
				case true:
					WeaponMenuEvent?.Invoke(true);
					break;
				default:
					if(context.canceled)
						WeaponMenuEvent?.Invoke(false);
					break;
			}
		}

		private void OnOptionsMenu(InputAction.CallbackContext context)
		{
			// Flips on every call to this method, whatever the phase, before the event is chosen.
			stateOptionMenu = !stateOptionMenu;
			
			switch (context.started)
			{
				case true:
					OptionMenuEvent?.Invoke(true);
					break;
				default:
					if(context.canceled)
						OptionMenuEvent?.Invoke(false);
					break;
			}
		}

		/// <summary>
		/// The left stick and the move action feed the same MovementValue event.
		/// </summary>
		public void OnLeftStick(InputAction.CallbackContext context)
		{
			OnMove(context);
		}

		public void OnRightStick(InputAction.CallbackContext context)
		{
		}

		/// <summary>
		/// Also drives jump, so in menu mode one press both jumps and accepts; Accept fires once, on
		/// started.
		/// </summary>
		public void OnSouthButton(InputAction.CallbackContext context)
		{
			OnJump(context);
			if (nextAndPriorOption)
			{
				switch (context.started)
				{
					case true:
						OnAcceptEvent?.Invoke();
						break;
				}
			}
			
		}

		public void OnWestButton(InputAction.CallbackContext context)
		{
			OnPunch(context.started);
		}

		public void OnEastButton(InputAction.CallbackContext context)
		{
			OnDash(context.started);
		}

		public void OnLeftShoulderButton(InputAction.CallbackContext context)
		{
			// The left shoulder drives crouch through the started/canceled pattern, and in menu
			// mode the same press also steps to the prior option.
			OnCrouch(context);

			// Prior fires once per press, on started.
			if (nextAndPriorOption)
			{
				switch (context.started)
				{
					case true:
						OnPriorEvent?.Invoke();
						break;
				}
			}
			
		}

		public void OnRightShoulderButton(InputAction.CallbackContext context)
		{
			// Run receives context.started, so RunEvent is true on started and false on performed
			// and canceled; in menu mode the same press also raises Next once.
			OnRun(context.started);
			if (nextAndPriorOption)
			{
				switch (context.started)
				{
					case true:
						OnNextEvent?.Invoke();
						break;
				}
			}
			
		}

		public void OnNorthButton(InputAction.CallbackContext context)
		{
			OnInteractionObject(context);
		}

		public void OnRightTrigger(InputAction.CallbackContext context)
		{
			OnFire(context);
		}

		public void OnLeftTrigger(InputAction.CallbackContext context)
		{
			OnAim(context);
		}
		
		public void OnOptionsButton(InputAction.CallbackContext context)
		{
			// WeaponMenuEvent(false) follows the option-menu handling on every phase of the
			// options button.
			OnOptionsMenu(context);
			WeaponMenuEvent?.Invoke(false);
		}
		
		public void OnShareButton(InputAction.CallbackContext context)
		{
			OnWeaponMenu(context);
		}

		public void OnDirectionUi(InputAction.CallbackContext context)
		{
			DirectionUi?.Invoke(context.ReadValue<Vector2>());
		}

		public void OnAnyKeyAndButton(InputAction.CallbackContext context)
		{
			switch (context.started)
			{
				case true:
					AnyButtonAndKeyPress?.Invoke(true);
					break;
				default:
					if(context.canceled)
						AnyButtonAndKeyPress?.Invoke(false);
					break;
			}
		}

		#endregion Callbacks
		
	}
}
