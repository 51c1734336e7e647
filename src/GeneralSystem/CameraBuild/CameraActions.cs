/*
 * Switches the player virtual camera between its normal orbiting follow and a fixed view of
 * positionToLook. The switches are driven by events from the listed CameraActionsTrigger
 * components. LeaveZone saves the orbital follow offset in _directionOriginalCamera, and EnterZone
 * writes it back as the camera's local position, so the fixed view has to be entered before it is
 * left. Both methods reach the camera through CameraActionsController.Instance.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild;
using Unity.Cinemachine;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.CameraBuild
{
    public class CameraActions : MonoBehaviour
    {
        public CameraActionsTrigger[] cameraActionsTriggers;
        public Transform positionToLook;
        public Vector3 directionCameraToPlayer;
        
        private Vector3 _directionOriginalCamera;
        

        /// <summary>
        /// Subscribing on enable and unsubscribing on disable keeps exactly one handler per
        /// trigger, however often the component is toggled.
        /// </summary>
        private void OnEnable()
        {
            foreach (CameraActionsTrigger trigger in cameraActionsTriggers)
            {
                trigger.OnTriggerCamera += OnTriggerActions;
            }
        }

        private void OnDisable()
        {
            foreach (CameraActionsTrigger trigger in cameraActionsTriggers)
            {
                trigger.OnTriggerCamera -= OnTriggerActions;
            }
        }

        private void OnTriggerActions(CameraActionsTrigger trigger)
        {
            // In Continue mode isInTrigger is already true when a collider enters. Entering the
            // area therefore switches to the fixed view, and leaving it restores the follow.
            if (trigger.cameraModeTrigger == CameraModeTrigger.Continue)
            {
                if (trigger.isInTrigger)
                {
                    LeaveZone();
                }
                else
                {
                    EnterZone();
                }
                return;
            }
            
            // In other modes the trigger's option picks the direction: Exit restores the follow
            // and Enter switches to the fixed view.
            switch (trigger.cameraTriggerOptions)
            {
                case CameraTriggerOptions.Exit:
                    EnterZone();
                    break;
                case CameraTriggerOptions.Enter:
                    LeaveZone();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void LeaveZone()
        {
            CameraActionsController.Instance.playerVirtualCamera.GetCinemachineComponent<CinemachineOrbitalTransposer>().enabled =
                false;

            CameraActionsController.Instance.playerVirtualCamera.m_LookAt = positionToLook;

            // The offset is read before the local position is overwritten and is kept for
            // EnterZone. If EnterZone runs first, it restores Vector3.zero.
            var transposerDir =
                CameraActionsController.Instance.playerVirtualCamera.GetCinemachineComponent<CinemachineOrbitalTransposer>()
                    .m_FollowOffset;

            CameraActionsController.Instance.playerVirtualCamera.GetComponent<Transform>().localPosition =
                directionCameraToPlayer;

            _directionOriginalCamera = transposerDir;
        }

        private void EnterZone()
        {
            CameraActionsController.Instance.playerVirtualCamera.GetCinemachineComponent<CinemachineOrbitalTransposer>().enabled =
                true;

            CameraActionsController.Instance.playerVirtualCamera.m_LookAt =
                GeneralManagerPlayer.Instance.playerBody;
            
            CameraActionsController.Instance.playerVirtualCamera.GetComponent<Transform>().localPosition =  
                _directionOriginalCamera;
        }
    }
}
