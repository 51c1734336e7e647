/*
 * Gives a debris piece physics reactions and floor tracking for the destruction system. isOnFloor
 * is set by contact with an object on floorLayerMask. It is also set by a downward raycast every
 * 0.25 s, whose length scales with mesh height and which any collider can satisfy. Shortly after
 * Start, the piece registers its Rigidbody and itself with DestructionManager. It registers again
 * when an interacting tag hits it while grounded. The manager uses those lists to freeze grounded
 * pieces.
 */
using System.Collections.Generic;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild
{
    public class ChildDestruction : MonoBehaviour
    {
        [HideInInspector] public List<string> tagsCanInteract;
        [HideInInspector] public LayerMask floorLayerMask;
        public bool isOnFloor;
        public float longRayCast;

        Rigidbody _rigidbody;

        void Awake()
        {
            _rigidbody = GetComponent<Rigidbody>();
        }

        void Start()
        {
            var meshRenderer = GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                var bounds = meshRenderer.bounds;
                // Scales the configured factor by mesh height: a factor of 0.5 on a 2-unit-tall
                // mesh gives 1, so the floor ray reaches 2 units down.
                longRayCast *= bounds.size.y;
            }

            InvokeRepeating(nameof(ValidateCollision), 1f, 0.25f);

            Invoke(nameof(SetValues), 0.1f);
        }

        void OnCollisionEnter(Collision other)
        {
            if (Helpers.VerifiedString(tagsCanInteract.ToArray(), other.gameObject.tag))
            {
                _rigidbody.isKinematic = false;
                _rigidbody.AddForce(new Vector3(
                                        Random.Range(-2f, 2f),
                                        Random.Range(-2f, 2f),
                                        Random.Range(-2f, 2f)) * 55f * 3f *
                                    Time.deltaTime, ForceMode.Impulse);
                if (isOnFloor) SetValues();
            }

            if (Helpers.ValidateLayerMaskForObject(floorLayerMask, other.gameObject)) isOnFloor = true;
        }

        void SetValues()
        {
            DoWorkInBackground();
        }

        void DoWorkInBackground()
        {
            // Both lists gain one entry per call, so the Rigidbody and its ChildDestruction sit at
            // the same index, as the manager's cleanup expects.
            DestructionManager.Instance.rigidbodiesDataInScreen.Add(_rigidbody);

            DestructionManager.Instance.childDestructions.Add(this);
        }

        void UpdateInMainThread()
        {
        }

        void ValidateCollision()
        {
            if (Physics.Raycast(gameObject.transform.position, new Vector3(0, -1f, 0), longRayCast * 2))
                isOnFloor = true;
            else
                isOnFloor = false;
        }
    }
}
