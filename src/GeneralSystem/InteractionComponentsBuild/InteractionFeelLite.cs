/*
 * Plays feedback and switches objects for an interaction, either on demand through ExecuteFeeling
 * or, with autoEnable, as the component is enabled and disabled. modeScript routes each call to
 * the feel branch, the generic branch or both. The feel branch spawns an effect, plays a one-shot
 * or continuous sound, requests a pooled object and toggles the feel objects. The generic branch
 * sets the listed GameObjects active and scripts enabled to the given state. A true call stores
 * the continuous sound and the pooled object in fields, and the next false call ends them, so
 * calls are meant to alternate true and false.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.LevelAdministratorBuild;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemAudioBuild;
using RaldaLor.Scripts.GeneralSystem.VFXBuild;
using RaldaLor.Scripts.UtilsBuild;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
	public class InteractionFeelLite:MonoBehaviour
	{
		
		#region Variables
		/// <summary>
		/// modeScript decides which of FeelActions and GenericActions each ExecuteFeeling call
		/// runs; a value beyond the three cases throws.
		/// </summary>
		[Header("====== ESSENTIAL SETTINGS ======= ")]
		[SerializeField] private ModeInteractionScript modeScript;
		/// <summary>
		/// With autoEnable, enabling and disabling the object become a true and a false call, which
		/// keeps the start/stop pairs below matched.
		/// </summary>
		[SerializeField] private bool autoEnable;
		
		[Space(5)]
		[Header(" ========= GENERIC OPTIONS(SIMPLE) ============ ")]
		[SerializeField,ConditionalHideInverse("modeScript", 1)] private bool hasInvokeGameObjectGenericInteraction;
		[SerializeField,ConditionalProperty("hasInvokeGameObjectGenericInteraction")] private TypeInteractionGameObjectGeneric typeInteractionGameObjectGeneric;
		[SerializeField,ConditionalProperty("hasInvokeGameObjectGenericInteraction")] private TypeGenericActions typeGenericActions;
		[SerializeField,ConditionalHide("typeInteractionGameObjectGeneric",1)] private GameObject gameObjectGeneric;
		[ConditionalHide("typeInteractionGameObjectGeneric",2)]public GameObject[] gameObjectsGeneric;
		[ConditionalHide("typeGenericActions",1)]public MonoBehaviour[] monoBehaviours;
		
		/// <summary>
		/// Set by a true call in Continue mode and stopped by the following false call.
		/// </summary>
		private EventInstance _instanceAudio;
		/// <summary>
		/// Holds the pooled object from the last true call so the false call can release it; a
		/// false call needs an earlier true call to have set it.
		/// </summary>
		private GameObject _objectGenericCreate;
		private GameObject _objectVfxCreate;
		
		#endregion Variables

		#region Header Feels
		[Header("====== FEELS OPTIONS =======")]
		
		[Header("VFX Configuration")]
		[SerializeField,ConditionalHideInverse("modeScript",2)] private bool hasEffect;
		[SerializeField,ConditionalProperty("hasEffect")] private ModeInteractionLite vfxModeGenerate;
		[SerializeField,ConditionalHide("vfxModeGenerate", 1)] public VfxManager vfxManager;
		[SerializeField,ConditionalProperty("hasEffect")] private ObjectScriptableObject effectPool;
		/// <summary>
		/// Follow is the default; the mode is passed to the effect manager together with
		/// positionEffect.
		/// </summary>
		[SerializeField,ConditionalProperty("hasEffect")] ModeEffect modeEffect = ModeEffect.Follow;
		[SerializeField,ConditionalProperty("hasEffect")] private Transform positionEffect;
		
		[Header("Sound Configurations")]
		[ConditionalHideInverse("modeScript", 2), SerializeField] private bool hasSound;
		[SerializeField,ConditionalProperty("hasSound")] private Transform positionAudio;
		[ConditionalProperty("hasSound")] public EventReference audioEffect;
		[ConditionalProperty("hasSound")] public TypeGenericAudio typeGenericAudio;
		
		
		[Header("GameObject Factory Configurations")]
		[ConditionalHideInverse("modeScript", 2),SerializeField] private bool hasInvokeGameObjectInteraction;
		[SerializeField,ConditionalProperty("hasInvokeGameObjectInteraction")] private ModeInteractionLite gameModeGenerated;
		[SerializeField,ConditionalProperty("hasInvokeGameObjectInteraction")] private ObjectManagerGeneric objectManageGeneric;
		[SerializeField,ConditionalProperty("hasInvokeGameObjectInteraction")] private ObjectScriptableObject effectInvokeGameObject;
		
		#endregion Header Feels
		
		[ConditionalHideInverse("modeScript", 2)][Space(5)][SerializeField] public bool useFeelGenericObject;
		[ConditionalProperty("useFeelGenericObject")] public FeelGameObjectGeneric feelGameObjectGenericType;
		
		[ConditionalProperty("useFeelGenericObject"), ConditionalHide("feelGameObjectGenericType",0)] public GameObject feelGenericObject;
		[ConditionalProperty("useFeelGenericObject"), ConditionalHide("feelGameObjectGenericType",1)] public GameObject[] feelGenericObjects;

		
		private void OnEnable()
		{
			if(autoEnable) ExecuteFeeling(true);
		}

		private void OnDisable()
		{
			if(autoEnable) ExecuteFeeling(false);
		}

		#region Public Methods

		public void ExecuteFeeling(bool state)
		{
			switch (modeScript)
			{
				case ModeInteractionScript.Both:
					// Both runs the feel branch before the generic branch.
					FeelActions(state);
					GenericActions(state);
					break;
				
				case ModeInteractionScript.Feel:
					FeelActions(state);
					break;
				
				case ModeInteractionScript.Generic:
					GenericActions(state);
					break;
				
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		#endregion Public Methods

		#region Private Methods

		private void FeelActions(bool state)
		{
			if (hasEffect)
			{
				// Effects are only spawned on true; a false call leaves an already spawned effect
				// alone.
				if (state)
				{
					// Global goes through the VfxPlayerManager singleton and Local through the
					// assigned vfxManager; each gets the pool, the spawn position and
					// positionEffect itself.
					_objectVfxCreate = vfxModeGenerate switch
					{
						ModeInteractionLite.Global => VfxPlayerManager.Instance.RequestEffect(
							effectPool, positionEffect.position, modeEffect, positionEffect),

						ModeInteractionLite.Local => vfxManager.RequestEffect(effectPool, positionEffect.position,
							modeEffect, positionEffect),
						
						_ => throw new ArgumentOutOfRangeException()
					};
				}
			}
			
			if (hasSound)
			{
				switch (state)
				{
					case true:
						switch (typeGenericAudio)
						{
							case TypeGenericAudio.OneShot:
								// A one-shot sound plays at positionAudio and is not tracked, so
								// the false call ignores it.
								AudioSystemManager.PlayOnShot(audioEffect,positionAudio.position);
								break;
							case TypeGenericAudio.Continue:
								// A continuous sound starts without a position, and its instance
								// is kept for the stop call.
								_instanceAudio = AudioSystemManager.PlayInstance(audioEffect);
								break;
							default:
								throw new ArgumentOutOfRangeException();
						}
						break;
					
					case false:
						if(typeGenericAudio == TypeGenericAudio.Continue) AudioSystemManager.StopInstance(_instanceAudio);
						break;
				}
			}

			if (hasInvokeGameObjectInteraction)
			{
				if (state)
				{
					// Global requests from the ObjectManagerPlayer singleton and Local from
					// LevelObjectsManage; both spawn at this object's position and keep the
					// ObjectPool member of the result.
					_objectGenericCreate = gameModeGenerated switch
					{
						ModeInteractionLite.Global => ObjectManagerPlayer.Instance.Request(effectInvokeGameObject,
							transform.position).ObjectPool,

						ModeInteractionLite.Local => LevelObjectsManage.Instance.Request(effectInvokeGameObject,
							transform.position).ObjectPool,
						
						_ => throw new ArgumentOutOfRangeException()
					};
				}
				else
				{
					// Release goes through the RecycleObject component of the object stored by the
					// true call.
					_objectGenericCreate.GetComponent<RecycleObject>().Release();
				}
			}

			if (useFeelGenericObject)
			{
				// These toggles ignore state and flip activeSelf on each call. An object that
				// starts inactive is shown by the true call and hidden by the false call, so each
				// pair of calls cancels out.
				switch (feelGameObjectGenericType)
				{
					case FeelGameObjectGeneric.Single:
						feelGenericObject.gameObject.SetActive(!feelGenericObject.activeSelf);
						break;
					
					case FeelGameObjectGeneric.Multiple:
						foreach (GameObject go in feelGenericObjects)
						{
							go.SetActive(!go.activeSelf);
						}
						break;
					
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		private void GenericActions(bool state)
		{
			if (hasInvokeGameObjectGenericInteraction)
			{
				switch (typeInteractionGameObjectGeneric)
				{
					
					case TypeInteractionGameObjectGeneric.Single:
						// Single sets only gameObjectGeneric to state.
						gameObjectGeneric.SetActive(state);
						break;
					
					case TypeInteractionGameObjectGeneric.Multiple:
						foreach (GameObject go in gameObjectsGeneric)
						{
							go.SetActive(state);
						}

						// Multiple always sets every listed GameObject; the scripts are also set
						// unless typeGenericActions is GameObjects.
						if (typeGenericActions != TypeGenericActions.GameObjects)
						{
							foreach (MonoBehaviour mono in monoBehaviours)
							{
								mono.enabled = state;
							}
						}
						break;

					case TypeInteractionGameObjectGeneric.None:
						// None only logs a warning and changes nothing.
						GameLog.LogWarning($"There arent options selected for generic", gameObject);
						break;
					
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		#endregion Private Methods
	}
}
