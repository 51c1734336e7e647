// Stand-in for the Cinemachine package (Unity.Cinemachine): the virtual-camera components the scripts set up and
// switch. Plain components that hold the values the scripts write (priority, follow/look-at targets, lens far clip,
// orbit offset and radius); no camera blending or framing is simulated.
using UnityEngine;

namespace Unity.Cinemachine
{
    [System.Serializable]
    public struct LensSettings
    {
        public float FarClipPlane;
    }

    public class CinemachineCamera : MonoBehaviour
    {
        public int Priority;
        public Transform Follow;
        public Transform LookAt;
        public LensSettings Lens;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority;
        public Transform m_LookAt;
        public Transform m_Follow;

        public Transform LookAt
        {
            get => m_LookAt;
            set => m_LookAt = value;
        }

        public Transform Follow
        {
            get => m_Follow;
            set => m_Follow = value;
        }

        /// <summary>The pipeline stage of type T on this camera's GameObject, or null when it has none.</summary>
        public T GetCinemachineComponent<T>() where T : MonoBehaviour
        {
            return GetComponent<T>();
        }
    }

    public class CinemachineOrbitalTransposer : MonoBehaviour
    {
        public Vector3 m_FollowOffset;
    }

    public class CinemachineOrbitalFollow : MonoBehaviour
    {
        public float Radius;
    }

    public class CinemachineFreeLook : MonoBehaviour
    {
        public int Priority;
    }

    public class CinemachineFreeLookModifier : MonoBehaviour
    {
    }

    public class CinemachineBrain : MonoBehaviour
    {
    }

    public class CinemachineImpulseSource : MonoBehaviour
    {
        /// <summary>Stand-in only: how many impulses this source has generated.</summary>
        public int ImpulseCount { get; private set; }

        public void GenerateImpulse(Vector3 velocity)
        {
            ImpulseCount++;
        }
    }
}
