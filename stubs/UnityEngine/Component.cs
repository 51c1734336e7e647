// Stand-in for Unity's Component and Behaviour (engine core module): the link to the owning GameObject and
// Transform, the GetComponent family and messages forwarded to it, and Behaviour.enabled (toggling a
// MonoBehaviour runs OnEnable/OnDisable).

namespace UnityEngine
{
    /// <summary>
    /// Most members here forward to the owning GameObject; Unity's Component also offers
    /// GetComponents, GetComponentInParent and BroadcastMessage, which this stub lacks.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go?.transform;

        public override string name
        {
            get => go != null ? go.name : base.name;
            set
            {
                if (go != null) go.name = value;
                else base.name = value;
            }
        }

        public string tag
        {
            get => go.tag;
            set => go.tag = value;
        }

        public bool CompareTag(string tag) => go.CompareTag(tag);

        public T GetComponent<T>() => go.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) => go.TryGetComponent(out component);

        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);

        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value = null,
            SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool enabledRaw = true;

        public bool enabled
        {
            get => enabledRaw;
            set
            {
                if (enabledRaw == value) return;
                enabledRaw = value;
                if (this is MonoBehaviour mb) mb.Refresh();
            }
        }

        public bool isActiveAndEnabled => enabledRaw && go != null && go.activeInHierarchy;
    }
}
