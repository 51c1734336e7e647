// Stand-in for Unity's Transform and RectTransform (engine core module): the parent/child hierarchy (SetParent,
// children, sibling order, enumeration), local values and world values computed through the parent chain
// (position, rotation, euler angles, scale, forward/right/up, LookAt). RectTransform keeps its layout values
// (anchoredPosition, sizeDelta, anchors, pivot) as plain fields.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentRaw;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPositionRaw = Vector3.zero;
        internal Quaternion localRotationRaw = Quaternion.identity;
        internal Vector3 localScaleRaw = Vector3.one;

        internal Transform()
        {
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get => parentRaw;
            set => SetParent(value);
        }

        public Transform root => parentRaw == null ? this : parentRaw.root;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentRaw) return;
            for (Transform t = p; t != null; t = t.parentRaw)
            {
                if (t == this)
                {
                    Debug.LogError("Can't make '" + name + "' a child of itself or of one of its children.");
                    return;
                }
            }

            Vector3 worldPos = position, worldScale = lossyScale;
            Quaternion worldRot = rotation;
            SceneData formerScene = root.gameObject.sceneData;

            if (parentRaw == null) SceneManager.RemoveRoot(go);
            Detach();
            if (p != null) AttachTo(p);
            else SceneManager.AddRoot(go, formerScene);

            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScaleRaw = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            go.RefreshTree();
        }

        internal void AttachTo(Transform p)
        {
            parentRaw = p;
            p.children.Add(this);
        }

        internal void Detach()
        {
            if (parentRaw != null) parentRaw.children.Remove(this);
            parentRaw = null;
        }

        // The index is clamped as in Unity: a negative one puts the object first, a too large one last (in front
        // of its siblings).
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place in this stub; in Unity, SetSiblingIndex also reorders
            // root objects within their scene.
            if (parentRaw == null) return;
            List<Transform> list = parentRaw.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // ---- local values ----

        public Vector3 localPosition
        {
            get => localPositionRaw;
            set => localPositionRaw = value;
        }

        public Quaternion localRotation
        {
            get => localRotationRaw;
            set => localRotationRaw = value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotationRaw.eulerAngles;
            set => localRotationRaw = Quaternion.Euler(value);
        }

        public Vector3 localScale
        {
            get => localScaleRaw;
            set => localScaleRaw = value;
        }

        // ---- world values ----

        public Vector3 position
        {
            get => parentRaw == null ? localPositionRaw : parentRaw.LocalToWorld(localPositionRaw);
            set => localPositionRaw = parentRaw == null ? value : parentRaw.WorldToLocal(value);
        }

        public Quaternion rotation
        {
            get => parentRaw == null ? localRotationRaw : parentRaw.rotation * localRotationRaw;
            set => localRotationRaw = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale =>
            parentRaw == null ? localScaleRaw : Vector3.Scale(parentRaw.lossyScale, localScaleRaw);

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        public Vector3 up => rotation * Vector3.up;

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude < Vector3.kEpsilon * Vector3.kEpsilon) return;
            rotation = Quaternion.LookRotation(dir, worldUp);
        }

        private Vector3 LocalToWorld(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        private Vector3 WorldToLocal(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        private static float Div(float a, float b) => b == 0f ? 0f : a / b;
    }

    public class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        /// <summary>
        /// anchoredPosition, sizeDelta, the anchors and pivot are independent fields in this stub,
        /// so changing them moves nothing; in Unity, anchoredPosition and localPosition change
        /// together.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    }
}
