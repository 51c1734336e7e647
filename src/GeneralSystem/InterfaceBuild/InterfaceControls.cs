/*
 * Chooses which on-screen control scheme is active. ManualEnabled reads the platform control type
 * from ControllersForPlatforms, enables the matching InteractionFeelComponent and disables the
 * other one. The first instance to wake becomes Instance, and duplicates only log an error.
 */
using RaldaLor.Scripts.GeneralSystem.InputPlayerBuild;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{

    public class InterfaceControls : MonoBehaviour
    {

        #region Variables

        [SerializeField] public InteractionFeelComponent android;

        [SerializeField] public InteractionFeelComponent pc;
        
        public static InterfaceControls Instance { get;  set; }

        #endregion

        #region MyRegion

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("There are multiple components", gameObject);
            }
        }

        /// <summary>
        /// Disables the other scheme before enabling the chosen one; TypeControl.None leaves both
        /// as they are, and any unlisted value throws.
        /// </summary>
        public void ManualEnabled()
        {
            switch (ControllersForPlatforms.Instance.typeControl)
            {
                case TypeControl.Mobile:
                    pc.DisableAction();
                    android.EnableAction();
                    break;
                case TypeControl.PC:
                    android.DisableAction();
                    pc.EnableAction();
                    break;
                case TypeControl.None:
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
    
}
