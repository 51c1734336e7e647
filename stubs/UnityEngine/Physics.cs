// Stand-in for Unity's 3D physics module (plain, no simulation): Collider, BoxCollider, MeshCollider, Collision,
// Rigidbody, RigidbodyConstraints, ForceMode, RaycastHit, LayerMask and the Physics queries. Nothing moves by itself and
// the queries find nothing; contact messages (OnTriggerEnter, OnCollisionEnter, ...) are sent by whoever plays the
// host's part, building a Collision with its stand-in-only constructor Collision(GameObject).
using System;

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
        private const float Mass = 1f;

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
                    linearVelocity += force * (Time.fixedDeltaTime / Mass);
                    break;
                case ForceMode.Impulse:
                    linearVelocity += force / Mass;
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

    // No colliders are simulated, so every query finds nothing.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => false;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask) => 0;
    }
}
