/*
 * Holds the scene's Cinemachine brain and virtual cameras behind a static Instance that the other
 * camera components call. Awake always overwrites Instance, so the last controller to awake wins.
 * Start only logs warnings for missing references and stops nothing. The Set methods switch views
 * by raising a camera's priority or toggling components, and CustomTimeCameraFocus schedules the
 * focus camera to be turned off later.
 */
using System;
using System.Collections;
using RaldaLor.Scripts.UtilsBuild;
using JetBrains.Annotations;
using Unity.Cinemachine;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.CameraBuild
{
    [Obsolete("Obsolete")]
    public class CameraActionsController : MonoBehaviour
    {
        public Transform cameraObject;
        public CinemachineBrain brainMainCamera;
        public CinemachineVirtualCamera playerVirtualCamera;
        public CinemachineFreeLook fpsVirtualCamera;
        public CinemachineVirtualCamera droneCamera;
        public Transform transformCameraUiInGame;
        public CinemachineVirtualCamera cameraUiInGame;
        public CinemachineVirtualCamera cameraFocusInGame;

        public static CameraActionsController Instance {get; set;}
        
        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            if (brainMainCamera == null)
            {
                GameLog.LogWarning("The CinemachineBrain Camera is empty, please fill");
            }

            if (playerVirtualCamera == null)
            {
                GameLog.LogWarning("The playerVirtualCamera Camera is empty, please fill");
            }
            
            if (fpsVirtualCamera == null)
            {
                GameLog.LogWarning("The fpsVirtualCamera Camera is empty, please fill");
            }
            
            if (droneCamera == null)
            {
                GameLog.LogWarning("The droneCamera Camera is empty, please fill");
            }

            if (cameraUiInGame == null)
            {
                GameLog.LogWarning("The cameraUiInGame Camera is empty, please fill");
            }
        }

        /// <summary>
        /// Each Set…Camera method raises one camera to priority 10 and never lowers the others, so
        /// which camera is live still depends on the priorities the others hold.
        /// </summary>
        public void SetCamera3RdPerson()
        {
            playerVirtualCamera.Priority = 10;
        }

        public void SetCameraFps()
        {
            fpsVirtualCamera.Priority = 10;
        }

        public void SetCameraToDrone()
        {
            droneCamera.Priority = 10;
        }

        /// <summary>
        /// Disabling the brain stops the main camera from following any virtual camera, so it stays
        /// where it was.
        /// </summary>
        public void SetCameraInMenuWeapon(bool state)
        {
            brainMainCamera.enabled = state;
        }

        public void SetCameraInMenuOptions(bool state)
        {
            cameraUiInGame.enabled = state;
        }

        /// <summary>
        /// A null look or follow leaves the previous target in place, so callers can toggle the
        /// camera without changing what it tracks.
        /// </summary>
        public void SetCameraFocusInGame(bool state, [CanBeNull] Transform look, [CanBeNull] Transform follow)
        {
            if (look != null)
            {
                cameraFocusInGame.LookAt = look;
            }

            if (follow != null)
            {
                cameraFocusInGame.Follow = follow; 
            }

            cameraFocusInGame.enabled = state;
        }

        /// <summary>
        /// The coroutine runs on this controller, so the delayed turn-off still happens after the
        /// calling component is disabled. Starting it by name also lets it be stopped by name.
        /// </summary>
        public void CustomTimeCameraFocus(float time)
        {
            StartCoroutine(nameof(CustomTime), time);
        }

        private IEnumerator CustomTime(float time)
        {
            yield return new WaitForSeconds(time);
            SetCameraFocusInGame(false, null, null);
        }
    }
}
