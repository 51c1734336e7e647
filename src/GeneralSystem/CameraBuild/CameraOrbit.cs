/*
 * Controls the orbit radius of a Cinemachine free-look camera and remembers which interaction
 * component opened a view mode. Start reads the current radius into distance, so zoom steps begin
 * from the camera's real setting. ExitViewMode fires the stored component's feel event.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using Unity.Cinemachine;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.CameraBuild
{
    public class CameraOrbit : MonoBehaviour
    {
        public static CameraOrbit Instance {get; set;}
        public CinemachineFreeLookModifier cameraFreeLookModifier;
        public Transform target;    
        public float distance = 10f; 
        public float zoomSpeed = 2f;     
        public float distanceMin = 5f;   
        public float distanceMax = 40f;
        public InteractionFeelComponent _component;
        float _x = 0.0f;
        float _y = 0.0f;
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
            }
        }
        private void Start()
        {
            distance = 
                cameraFreeLookModifier.GetComponent<CinemachineOrbitalFollow>().Radius;
        }
        /// <summary>
        /// Moves the orbit target to the given point and keeps the component for ExitViewMode to
        /// call back.
        /// </summary>
        public void EnterViewMode(Vector3 positionPositioner, InteractionFeelComponent componentReturn)
        {
            target.position = positionPositioner;
            _component = componentReturn;
        }
        public void ExitViewMode()
        {
            _component.FeelEvent();
        }
        private void UpdateZoom(float distanceZoom)
        {
            cameraFreeLookModifier.GetComponent<CinemachineOrbitalFollow>().Radius = distanceZoom;
        }
        /// <summary>
        /// Each step moves by zoomSpeed and is clamped. With distance 10, zoomSpeed 2 and a minimum
        /// of 5, one ZoomIn gives 8, and from 6 the result 4 is clamped to 5.
        /// </summary>
        public void ZoomIn()
        {
            distance -= zoomSpeed;
            distance = Mathf.Clamp(distance, distanceMin, distanceMax);
            UpdateZoom(distance);
        }
        public void ZoomOut()
        {
            distance += zoomSpeed;
            distance = Mathf.Clamp(distance, distanceMin, distanceMax);
            UpdateZoom(distance);
        }
    }
}
