// Stand-in for Unity's 3D physics module (plain, no simulation): Collider, BoxCollider, MeshCollider, Collision,
// Rigidbody, RigidbodyConstraints, ForceMode, RaycastHit, LayerMask and the Physics queries. Nothing moves by itself;
// the queries are answered from the colliders that the loaded scenes hold, with no simulation (see Physics below).
// Contact messages (OnTriggerEnter, OnCollisionEnter, ...) are sent by whoever plays the host's part, building a
// Collision with its stand-in-only constructor Collision(GameObject).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set => _enabled = value;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }

    // What an OnCollision message receives about the other object.
    public class Collision
    {
        private readonly GameObject _other;

        // Stand-in only: a collision with the given object.
        public Collision(GameObject other)
        {
            _other = other;
        }

        public GameObject gameObject => _other;
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionY = 4,
        FreezeRotation = 112
    }

    // Keeps its state; a force changes the velocity at once (mass 1, a Force lasting one fixed step),
    // nothing else is simulated.
    public class Rigidbody : Component
    {
        public float mass { get; } = 1f;

        public Vector3 linearVelocity { get; set; }

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public RigidbodyConstraints constraints { get; set; }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic)
                return;
            switch (mode)
            {
                case ForceMode.Force:
                    linearVelocity += force * (Time.fixedDeltaTime / mass);
                    break;
                case ForceMode.Impulse:
                    linearVelocity += force / mass;
                    break;
                case ForceMode.VelocityChange:
                    linearVelocity += force;
                    break;
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }

    [Serializable]
    public struct LayerMask
    {
        [SerializeField] private int mask;

        public int value
        {
            get => mask;
            set => mask = value;
        }

        public static implicit operator int(LayerMask mask) => mask.mask;

        public static implicit operator LayerMask(int intVal) => new LayerMask { mask = intVal };
    }

    // Queries over the enabled colliders on active objects of the loaded scenes, as they stand; nothing is simulated.
    // OverlapSphereNonAlloc takes a collider by its object's position; Raycast meets BoxColliders only (centre 0,
    // size 1, scaled, turned and moved by the transform) and, as in Unity, not one whose box holds the ray's origin.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Cast(origin, direction, maxDistance, out _);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Cast(origin, direction, Mathf.Infinity, out hitInfo);

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask)
        {
            int count = 0;
            foreach (Collider c in Colliders())
            {
                if (count == results.Length) break;
                if ((layerMask & (1 << c.gameObject.layer)) != 0 &&
                    Vector3.Distance(c.transform.position, position) <= radius) results[count++] = c;
            }
            return count;
        }

        private static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float nearest = maxDistance;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if (!(c is BoxCollider)) continue;
                // The ray in the box's own space, where the box spans -0.5..0.5; distances along it stay world ones.
                Transform t = c.transform;
                Quaternion back = Quaternion.Inverse(t.rotation);
                Vector3 s = t.lossyScale, o = back * (origin - t.position), d = back * dir;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                if (!Slab(o.x / s.x, d.x / s.x, ref enter, ref exit) ||
                    !Slab(o.y / s.y, d.y / s.y, ref enter, ref exit) ||
                    !Slab(o.z / s.z, d.z / s.z, ref enter, ref exit) || enter > exit || enter < 0f || enter > nearest)
                    continue;
                nearest = enter;
                found = true;
            }
            if (found) hitInfo.point = origin + dir * nearest;
            return found;
        }

        // Narrows [enter, exit] to where the ray lies between -0.5 and 0.5 on one axis; false if it never does.
        private static bool Slab(float o, float d, ref float enter, ref float exit)
        {
            if (d == 0f) return o >= -0.5f && o <= 0.5f;
            float a = (-0.5f - o) / d, b = (0.5f - o) / d;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return true;
        }

        private static IEnumerable<Collider> Colliders()
        {
            var stack = new Stack<Transform>();
            foreach (GameObject root in SceneManager.LoadedRoots()) stack.Push(root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (!t.gameObject.activeSelf) continue;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (c is Collider collider && collider.enabled) yield return collider;
                }
                foreach (Transform child in t.children) stack.Push(child);
            }
        }
    }
}
