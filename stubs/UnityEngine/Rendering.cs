// Stand-in for Unity's rendering and animation components (plain, nothing is drawn): Renderer, MeshRenderer, Material,
// Sprite, Camera and Animator keep the state the game sets on them.
// A renderer counts as seen by a camera while it is enabled and its object is active.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        // World-space box around the renderer; zero-sized at the origin until set.
        public Bounds bounds { get; set; }

        // Seen by a camera: enabled and on an active object.
        public bool isVisible => _enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MeshRenderer : Renderer
    {
    }

    // Shader properties by name.
    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        public void SetFloat(string name, float value) => _floats[name] = value;

        public void SetColor(string name, Color value) => _colors[name] = value;
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
        private static readonly List<Camera> AllCameras = new List<Camera>();

        // Unity's defaults for a new camera drawing to a full-HD screen.
        private const float FieldOfView = 60f;
        private const float PixelWidth = 1920f;
        private const float PixelHeight = 1080f;

        public Camera()
        {
            AllCameras.Add(this);
        }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                AllCameras.RemoveAll(c => c == null);
                foreach (Camera camera in AllCameras)
                {
                    if (camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                        return camera;
                }
                return null;
            }
        }

        // Pixels from the bottom-left of the screen; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tanHalf = (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = PixelWidth / PixelHeight;
            float ndcX = local.x / (local.z * tanHalf * aspect);
            float ndcY = local.y / (local.z * tanHalf);
            return new Vector3((ndcX + 1f) * 0.5f * PixelWidth, (ndcY + 1f) * 0.5f * PixelHeight, local.z);
        }
    }

    // Keeps the parameters and the state the game sets; there is no controller to run.
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, int> _integers = new Dictionary<int, int>();
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        private int _stateHash;

        // CRC-32 of the name, as the engine hashes state and parameter names.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        public void Play(string stateName) => Play(StringToHash(stateName));

        public void Play(int stateNameHash) => _stateHash = stateNameHash;

        public void SetBool(int id, bool value) => _bools[id] = value;

        public void SetInteger(int id, int value) => _integers[id] = value;

        public void SetFloat(int id, float value) => _floats[id] = value;
    }
}
