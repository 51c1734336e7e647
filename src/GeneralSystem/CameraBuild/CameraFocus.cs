/*
 * Points the shared focus camera at a scene spot while this object is active. Enabling moves the
 * controller's focus virtual camera to positionCameraInGame and turns it on, looking at
 * lookCameraInGame. Disabling turns it off right away or, with useCustomTimeToDisable, after
 * timeToDisable seconds through the controller's coroutine. isUseActive records that a focus which
 * cannot reactivate has already run.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.CameraBuild
{
    public class CameraFocus : MonoBehaviour
    {
        public Transform positionCameraInGame;
        public Transform lookCameraInGame;
        [SerializeField] private bool useCustomTimeToDisable;
        [ConditionalProperty(nameof(useCustomTimeToDisable))]
        [SerializeField, Range(0.1f, 10)] private float timeToDisable;
        public bool canReactive;

        private bool isUseActive;

        private void OnEnable()
        {
            // Without canReactive, only the first enable moves the camera; later enables do
            // nothing.
            if (!canReactive && isUseActive)
            {
                return;
            }
            CameraActionsController.Instance.cameraFocusInGame.transform.position = positionCameraInGame.position;
            CameraActionsController.Instance.SetCameraFocusInGame(true, lookCameraInGame, null);
        }

        private void OnDisable()
        {
            if (!canReactive)
            {
                isUseActive = true;
            }
            // With the timed path the controller switches the focus camera off after the delay.
            if (useCustomTimeToDisable)
            {
                CameraActionsController.Instance.CustomTimeCameraFocus(timeToDisable);
            }
            else
            {
                CameraActionsController.Instance.SetCameraFocusInGame(false, lookCameraInGame, null);
            }
        }
    }
}
