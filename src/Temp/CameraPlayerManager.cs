/*
 * Switches between a third-person and an aiming Cinemachine camera by priority, and triggers a
 * camera shake for shots, through a static Instance that other components call. Each frame the
 * third-person camera is turned to the player body's yaw, with pitch and roll zeroed. The manager
 * remembers which camera it made live, so each switch method lowers only the one it replaces.
 */
using UnityEngine;
using Unity.Cinemachine;


namespace Temp
{
    public class CameraPlayerManager : MonoBehaviour
    {
        public Transform playerBody;

        public CinemachineCamera playerVirtualCamera;

        public CinemachineCamera fpsVirtualCamera;

        private CinemachineCamera currentVirtualCamera;

        [Header("Shooting ")] public CinemachineImpulseSource impulseSource;

        public Vector3 impulseDirection = Vector3.forward;

        public float impulseStrength = 1f;

        public static CameraPlayerManager Instance { get; set; }

        private void Awake()
        {
            // A second instance only logs an error. It stays alive, and Instance keeps pointing at
            // the first one.
            if (Instance == null)
            {
                Instance = this;
                return;
            }

            Debug.LogError("There is more than one instance of CameraPlayerManager");
        }

        private void Start()
        {
            if (playerVirtualCamera == null)
            {
                Debug.LogWarning("The playerVirtualCamera Camera is empty, please fill", null);
            }

            if (fpsVirtualCamera == null)
            {
                Debug.LogWarning("The fpsVirtualCamera Camera is empty, please fill", null);
            }
        }

        void Update()
        {
            if (playerVirtualCamera != null)
            {
                if (playerBody != null)
                {
                    playerVirtualCamera.transform.rotation =
                        Quaternion.Euler(0, playerBody.eulerAngles.y, 0);
                }
            }
        }

        public void SetCamera3RdPerson()
        {
            // On the first call currentVirtualCamera is still null, so only the priority is set
            // and no rotation is copied from the aiming camera.
            if (currentVirtualCamera != null)
            {
                currentVirtualCamera.Priority = 0;
                playerVirtualCamera.transform.rotation = fpsVirtualCamera.transform.rotation;
            }

            currentVirtualCamera = playerVirtualCamera;
            playerVirtualCamera.Priority = 10;
        }

        public void SetCameraFps(Transform target)
        {
            // LookAt is updated before the early return, so calling this again while already
            // aiming still retargets the camera.
            fpsVirtualCamera.LookAt = target;

            if (currentVirtualCamera == fpsVirtualCamera)
                return;

            if (currentVirtualCamera != null)
            {
                currentVirtualCamera.Priority = 0;
            }

            currentVirtualCamera = fpsVirtualCamera;
            fpsVirtualCamera.Priority = 10;
        }

        public void SetFpsShakeShooting()
        {
            impulseSource.GenerateImpulse(impulseDirection * impulseStrength);
        }
    }
}
