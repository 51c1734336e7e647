// Stand-in for Unity's UnityEngine.Object (engine core module): names, instance ids, Unity's null rule
// (a destroyed object equals null and converts to false), Instantiate (copies a GameObject hierarchy with its
// components and field values, or a ScriptableObject) and Destroy/DestroyImmediate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's base object: each instance takes a falling negative id that also serves as
    /// its hash, and the equality operators and bool conversion treat a destroyed object as null.
    /// Instantiate copies a ScriptableObject field by field, or a GameObject's whole hierarchy and
    /// components with lifecycle calls suspended until the tree is refreshed. One reference map
    /// sends references inside the copied tree to the copies. Destroy queues removal on the engine
    /// loop, while DestroyImmediate removes the object at once.
    /// </summary>
    public class Object
    {
        private static int _nextId;
        private readonly int _instanceId = --_nextId;
        private string _name = "";

        internal bool destroyed;

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public int GetInstanceID() => _instanceId;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public override int GetHashCode() => _instanceId;

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        // ---- Instantiate ----

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            Clone(original, parent, false, null);

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object =>
            Clone(original, parent, instantiateInWorldSpace, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, null, false, (position, rotation));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent)
            where T : Object => Clone(original, parent, false, (position, rotation));

        private static T Clone<T>(T original, Transform parent, bool worldSpace, (Vector3, Quaternion)? pose)
            where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");

            if (!(original is GameObject) && !(original is Component))
            {
                // A ScriptableObject (or other plain engine object): a field copy that runs Awake/OnEnable.
                var objectMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                var copy = (Object)CreateRaw(original.GetType());
                objectMap[original] = copy;
                CopyFields(original, copy, objectMap);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject so) so.RunCreateMessages();
                return (T)copy;
            }

            GameObject source = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root;
            using (GameObject.SuspendLifecycle())
            {
                root = CloneHierarchy(source, null, map, pairs);
                foreach (var (from, to) in pairs) CopyFields(from, to, map);
                root.name = source.name + "(Clone)";

                Transform t = root.transform;
                if (parent != null)
                {
                    t.SetParent(parent, worldSpace);
                }
                if (pose.HasValue)
                {
                    t.position = pose.Value.Item1;
                    t.rotation = pose.Value.Item2;
                }
            }
            root.RefreshTree();
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        private static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<object, object> map,
            List<(Component, Component)> pairs)
        {
            var copy = new GameObject(src.name, src.transform is RectTransform, parent);
            copy.tag = src.tag;
            copy.layer = src.layer;
            copy.activeSelfRaw = src.activeSelf;
            map[src] = copy;
            map[src.transform] = copy.transform;
            Transform st = src.transform, ct = copy.transform;
            ct.localPositionRaw = st.localPositionRaw;
            ct.localRotationRaw = st.localRotationRaw;
            ct.localScaleRaw = st.localScaleRaw;
            if (st is RectTransform) pairs.Add((st, ct));

            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component cc = copy.AddComponentRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)cc).enabledRaw = b.enabledRaw;
                map[c] = cc;
                pairs.Add((c, cc));
            }
            for (int i = 0; i < st.childCount; i++)
            {
                CloneHierarchy(st.GetChild(i).gameObject, ct, map, pairs);
            }
            return copy;
        }

        // The engine base types whose own fields are bookkeeping, not serialized data.
        private static bool IsEngineBase(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) ||
            t == typeof(Transform) || t == typeof(ScriptableObject) || t == typeof(GameObject);

        private static readonly Dictionary<Type, FieldInfo[]> FieldCache = new Dictionary<Type, FieldInfo[]>();

        private static FieldInfo[] CopiedFields(Type type)
        {
            lock (FieldCache)
            {
                if (FieldCache.TryGetValue(type, out var cached)) return cached;
                var list = new List<FieldInfo>();
                // Every instance field below the engine base types is copied, including private
                // fields without [SerializeField] and readonly fields. Unity's Instantiate copies
                // only the fields its serializer keeps, so in Unity those other fields hold
                // whatever the clone's own construction gave them.
                for (Type t = type; t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                  BindingFlags.DeclaredOnly))
                    {
#pragma warning disable SYSLIB0050 // [NonSerialized] is the engine's own "not serialized" mark
                        if (f.IsNotSerialized) continue;
#pragma warning restore SYSLIB0050
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        list.Add(f);
                    }
                }
                return FieldCache[type] = list.ToArray();
            }
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in CopiedFields(from.GetType()))
            {
                object value = f.GetValue(from);
                if (!ShouldCopy(value)) continue;
                f.SetValue(to, CopyValue(value, map));
            }
        }

        // Engine-unserialized collections (dictionaries, sets, queues...) stay as the copy's own constructor made them.
        private static bool ShouldCopy(object value)
        {
            if (value == null) return true;
            Type t = value.GetType();
            if (t.IsArray || IsList(t)) return true;
            string ns = t.Namespace ?? "";
            return !(ns.StartsWith("System.Collections", StringComparison.Ordinal) && !t.IsValueType);
        }

        private static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal) return value;
            if (value is Object) return map.TryGetValue(value, out var mapped) ? mapped : value;
            if (!t.IsValueType && map.TryGetValue(value, out var seen)) return seen;

            if (value is Array array)
            {
                Type et = t.GetElementType();
                var copy = Array.CreateInstance(et, array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                map[value] = list;
                foreach (object item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false))
            {
                // The map keeps one copy per source object, so shared references and cycles
                // survive and each value keeps its runtime type. Unity instead serializes plain
                // [Serializable] classes by value under the field's declared type.
                object copy = t.IsValueType ? value : CreateRaw(t);
                if (!t.IsValueType) map[value] = copy;
                CopyFields(value, copy, map); // on a boxed struct this writes into the boxed copy
                return copy;
            }
            return value;
        }

        internal static object CreateRaw(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }

        // ---- Destroy ----

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    go.DestroyTree();
                    break;
                case Transform _:
                    Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
                    break;
                case Component c:
                    c.gameObject.RemoveComponent(c);
                    break;
                case ScriptableObject so:
                    so.RunDestroyMessages();
                    so.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }
    }
}
