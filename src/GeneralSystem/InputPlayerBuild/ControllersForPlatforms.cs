/*
 * Sets up the platform's input feedback at scene start. Awake publishes the first instance as
 * Instance. Start logs any missing feel component, then SettingsControls disables the mobile feel,
 * enables the PC one and fixes typeControl to PC. After that it switches on the interface controls
 * through InterfaceControls.Instance.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InputPlayerBuild
{
	public class ControllersForPlatforms : MonoBehaviour
	{
		#region Variables

		/// <summary>
		/// A second component that wakes later only logs an error, so Instance keeps pointing at
		/// the first one.
		/// </summary>
		public static ControllersForPlatforms Instance { get; set; }

		
		[Header("Developers Options")]
		[SerializeField] private bool useEditorCustom;
		[SerializeField, ConditionalProperty("useEditorCustom")]private TypeControl typeControlFunctions;
		
		[Space(30)]
		
		[SerializeField] private InteractionFeelComponent eventOnMobile;
		[SerializeField] private InteractionFeelComponent eventOnPC;
		
		
		/// <summary>
		/// Start overwrites this with PC, so a value set in the inspector does not survive into
		/// play.
		/// </summary>
		public TypeControl typeControl;

		#endregion Variables
		
		
		#region Unity Events

		private void Awake()
		{
			if (Instance == null)
			{
				Instance = this;
			}
			else
			{
				GameLog.LogError($"The are other instance, please fix it",gameObject);
			}
		}
		
		private void Start()
		{
			if (eventOnMobile == null)
			{
				GameLog.LogError($"The event feel mobile is empty", gameObject);
			}

			if (eventOnPC == null)
			{
				GameLog.LogError($"The event feel pc is empty", gameObject);
			}
			
			SettingsControls();
			// Runs after SettingsControls and needs InterfaceControls.Instance to be set already,
			// which holds when that object woke before this Start.
			InterfaceControls.Instance.ManualEnabled();
		}

		#endregion Unity Events
		

		#region Private Methods

		private void SettingsControls()
		{
			
			eventOnMobile.DisableAction();
			eventOnPC.EnableAction();
			
			
			typeControl = TypeControl.PC;
		}

		#endregion Private Methods
		
	}
}
