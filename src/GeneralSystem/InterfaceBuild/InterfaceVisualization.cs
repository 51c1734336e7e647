/*
 * Switches the on-screen controls between the PC and mobile layouts according to the platform
 * controller's type. Half a second after enable it reads ControllersForPlatforms, retrying every
 * two seconds until that instance exists, then enables one layout's feel and disables the other.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.InputPlayerBuild;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfaceVisualization : MonoBehaviour
    {
        [SerializeField] private InteractionFeelComponent feelEventPC;
        [SerializeField] private InteractionFeelComponent feelEventMobile;

        public ButtonEventsPlayer onBootsButton;
        public ButtonEventsPlayer onSlowMotionButton;
        public ButtonEventsPlayer onHyperDashButton;

        private void OnEnable()
        {
            Invoke(nameof(Settings), 0.5f);
        }

        private void Settings()
        {
            // The controller may not exist yet when this runs; rescheduling instead of failing
            // keeps polling until it appears.
            if (ControllersForPlatforms.Instance == null)
            {
                Invoke(nameof(Settings), 2f);
                return;
            }
            
            switch (ControllersForPlatforms.Instance.typeControl)
            {
                case TypeControl.Mobile :
                    feelEventPC.DisableAction();
                    feelEventMobile.EnableAction();
                    break;
                case TypeControl.PC:
                    feelEventPC.EnableAction();
                    feelEventMobile.DisableAction();
                    break;
                // None has no layout here, so it is rejected along with any unknown value.
                case TypeControl.None:
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
