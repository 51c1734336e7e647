// Stand-in for Unity's GameObject (engine core module): name, tag, layer, active state (self and in hierarchy),
// the component list (AddComponent, GetComponent family, TryGetComponent), CompareTag, SendMessage. Activating an
// object runs Awake/OnEnable on its MonoBehaviours, deactivating runs OnDisable; destroying runs OnDestroy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfRaw = true;
        internal SceneData sceneData; // only meaningful on root objects

        public GameObject(string name) : this(name, Type.EmptyTypes)
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, null)
        {
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
            }
        }

        internal GameObject(string name, bool rect, Transform parent)
        {
            base.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.go = this;
            components.Add(transform);
            if (parent != null) transform.AttachTo(parent);
            else SceneManager.AddRoot(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag below only compares strings; Unity
        /// reports an error for a tag that is not defined in the project's tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is stored as the layer here; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => activeSelfRaw;

        public bool activeInHierarchy =>
            activeSelfRaw && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value) return;
            activeSelfRaw = value;
            RefreshTree();
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(transform)) return transform;
                Debug.LogError("Can't add component '" + componentType.Name + "' to " + name + ": it already has a Transform.");
                return null;
            }
            Component c = AddComponentRaw(componentType);
            if (c is MonoBehaviour mb) mb.Refresh();
            return c;
        }

        internal Component AddComponentRaw(Type type)
        {
            if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed.");
            var c = (Component)CreateRaw(type);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) EngineLoop.Register(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            T found = GetComponent<T>();
            if (found != null) return found;
            for (int i = 0; i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default;
        }

        // ---- messages ----

        public void SendMessage(string methodName, object value = null,
            SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                MethodInfo m = MonoBehaviour.FindMethod(mb.GetType(), methodName, value != null);
                if (m == null) continue;
                received = true;
                MonoBehaviour.Call(m, mb, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // ---- lifecycle bookkeeping ----

        private static int _suspended;
        private static readonly List<GameObject> Pending = new List<GameObject>();
        private static readonly HashSet<GameObject> PendingSet = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

        // While suspended (a scene builder or Instantiate is putting objects together), activation is queued and runs
        // when the outermost suspension ends, so Awake sees the fields that were set up after AddComponent.
        internal static IDisposable SuspendLifecycle()
        {
            _suspended++;
            return new Resume();
        }

        private sealed class Resume : IDisposable
        {
            private bool _done;

            public void Dispose()
            {
                if (_done) return;
                _done = true;
                if (--_suspended > 0) return;
                var list = Pending.ToArray();
                Pending.Clear();
                PendingSet.Clear();
                foreach (GameObject go in list) go.RefreshTree();
            }
        }

        internal static bool QueueIfSuspended(GameObject go)
        {
            if (_suspended == 0) return false;
            if (PendingSet.Add(go)) Pending.Add(go);
            return true;
        }

        internal static void ClearLifecycleState()
        {
            _suspended = 0;
            Pending.Clear();
            PendingSet.Clear();
        }

        // Brings every MonoBehaviour of this object and its children in line with the active/enabled state.
        internal void RefreshTree()
        {
            if (destroyed || QueueIfSuspended(this)) return;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.Refresh();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (!IsNull(child)) child.gameObject.RefreshTree();
            }
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb) mb.Teardown();
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            var tree = new List<GameObject>();
            Collect(this, tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb) mb.DisableForDestroy();
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb) mb.Teardown();
                }
            }
            transform.Detach();
            SceneManager.RemoveRoot(this);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
        }

        private static void Collect(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform child in g.transform.children) Collect(child.gameObject, into);
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
