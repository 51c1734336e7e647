/*
 * A reduced interaction switch driven by ExecuteFeeling, with only the generic object and script
 * lists. typeInteraction picks one branch. Feel flips each listed object and script and ignores
 * the state passed in. Generic sets them to that state inside a try/catch that logs any exception.
 * Both branches log and skip unassigned entries. With autoEnable, enabling the component calls
 * ExecuteFeeling(true), and disabling it makes no matching call.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
	public class InteractionFeelMinimal:MonoBehaviour
	{
		
		#region Variables

		/// <summary>
		/// Two modes only; unlike the Lite component, no option runs both branches.
		/// </summary>
		public enum TypeInteraction
		{
			Feel,
			Generic
		}

		[SerializeField] private bool autoEnable;
		[SerializeField] private TypeInteraction typeInteraction;
		
		[Space(5)]
		[Header(" ========= GENERIC OPTIONS(SIMPLE) ============ ")]
		[SerializeField] private bool hasInvokeGameObjectGenericInteraction;
		[SerializeField,ConditionalProperty("hasInvokeGameObjectGenericInteraction")] private TypeInteractionGameObjectGeneric typeInteractionGameObjectGeneric;
		[SerializeField,ConditionalProperty("hasInvokeGameObjectGenericInteraction")] private TypeGenericActions typeGenericActions;
		[SerializeField,ConditionalHide("typeInteractionGameObjectGeneric",1)] private GameObject gameObjectGeneric;
		[ConditionalHide("typeInteractionGameObjectGeneric",2)]public GameObject[] gameObjectsGeneric;
		[ConditionalHide("typeGenericActions",1)]public MonoBehaviour[] monoBehaviours;

		private GameObject _objectVfxCreate;
		private GameObject _objectGenericCreate;
		#endregion Variables

		private void OnEnable()
		{
			if(autoEnable) ExecuteFeeling(true);
		}

		#region Public Methods

		public void ExecuteFeeling(bool state)
		{
			switch (typeInteraction)
			{				
				case TypeInteraction.Feel:
					// The feel branch receives no state; it only toggles.
					FeelActions();
					break;
				
				case TypeInteraction.Generic:
					GenericActions(state);
					break;
				
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		#endregion Public Methods
		
		#region Private Methods

		private void FeelActions()
		{
			if (hasInvokeGameObjectGenericInteraction)
			{
				// None and Single do nothing here, so only Multiple changes anything.
				switch (typeInteractionGameObjectGeneric)
				{
					case TypeInteractionGameObjectGeneric.None:
						break;
					
					case TypeInteractionGameObjectGeneric.Single:
						break;
					
					case TypeInteractionGameObjectGeneric.Multiple:
						// Each call flips the current state: an inactive object becomes active,
						// and the next call hides it again.
						foreach (GameObject go in gameObjectsGeneric)
						{
							if (go != null) go.SetActive(!go.activeSelf);
							else GameLog.LogError("Missing target in " + gameObject.name, gameObject);
						}

						// Scripts flip unless typeGenericActions is GameObjects, while the objects
						// above flip in every mode, unlike in the generic branch.
						if (typeGenericActions != TypeGenericActions.GameObjects)
						{
							foreach (MonoBehaviour mono in monoBehaviours)
							{
								if (mono != null) mono.enabled = !mono.enabled;
								else GameLog.LogError("Missing target in " + gameObject.name, gameObject);

							}
						}
						
						break;
					
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			
		}

		private void GenericActions(bool state)
		{
			// An unassigned target is logged and skipped, so the targets after it still switch.
			// Other exceptions are caught and logged as errors along with the object name, so a
			// bad setup does not stop the caller.
			try
			{
				if (hasInvokeGameObjectGenericInteraction)
				{
					switch (typeInteractionGameObjectGeneric)
					{
						case TypeInteractionGameObjectGeneric.None:
							break;

						case TypeInteractionGameObjectGeneric.Single:
							break;

						case TypeInteractionGameObjectGeneric.Multiple:
							// Unlike the Lite version, MonoBehaviour mode switches only the
							// scripts and leaves the GameObjects unchanged; Both switches both.
							if (typeGenericActions != TypeGenericActions.MonoBehaviour)
							{
								foreach (GameObject go in gameObjectsGeneric)
								{
									if (go != null) go.SetActive(state);
									else GameLog.LogError("Missing target in " + gameObject.name, gameObject);
								}
							}
							if (typeGenericActions != TypeGenericActions.GameObjects)
							{
								foreach (MonoBehaviour mono in monoBehaviours)
								{
									if (mono != null) mono.enabled = state;
									else GameLog.LogError("Missing target in " + gameObject.name, gameObject);
								}
							}

							break;
						
						default:
							// A value outside the cases throws here but is caught below and logged
							// instead of reaching the caller.
							throw new ArgumentOutOfRangeException();
					}
				}
			}
			catch (Exception e)
			{
				// The log text is the exception string with the object name appended directly
				// after it.
				GameLog.LogError(e + gameObject.name, gameObject);
				
			}
		}
		
		#endregion Private Methods
	}
}
