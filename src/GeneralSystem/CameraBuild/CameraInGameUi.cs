/*
 * While this object is active, the controller's in-game UI camera sits at positionCameraInGame,
 * faces lookCameraInGame and is enabled. Disabling only turns that camera off and leaves its
 * transform where it was placed.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.CameraBuild
{
    public class CameraInGameUi : MonoBehaviour
    {
        public Transform positionCameraInGame;
        public Transform lookCameraInGame;

        private void OnEnable()
        {
            CameraActionsController.Instance.transformCameraUiInGame.transform.position = positionCameraInGame.position;
            CameraActionsController.Instance.transformCameraUiInGame.LookAt(lookCameraInGame);
            CameraActionsController.Instance.SetCameraInMenuOptions(true);
        }

        private void OnDisable()
        {
            CameraActionsController.Instance.SetCameraInMenuOptions(false);
        }
    }
}
