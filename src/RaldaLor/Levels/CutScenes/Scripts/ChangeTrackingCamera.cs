/*
 * When enabled, points the Cinemachine camera's Follow and LookAt at tracking, so enabling this
 * object switches what the camera tracks.
 */
using Unity.Cinemachine;
using UnityEngine;

namespace RaldaLor.Levels.CutScenes.Scripts
{
    public class ChangeTrackingCamera : MonoBehaviour
    {
        public CinemachineCamera CinemachineCameraVar;
        public Transform tracking;

        private void OnEnable()
        {
            Change();
        }

        private void Change()
        {
            CinemachineCameraVar.Follow = tracking;
            CinemachineCameraVar.LookAt = tracking;
        }
    }
}
