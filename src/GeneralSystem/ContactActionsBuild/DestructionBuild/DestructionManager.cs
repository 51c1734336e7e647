/*
 * Keeps the number of active debris bodies down by freezing pieces that have landed, checked every
 * timeToValidateAction seconds against two index-paired lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild
{
    public class DestructionManager : MonoBehaviour
    {
        public static DestructionManager Instance { get; set; }

        [SerializeField] [Range(0.1f, 15f)] float timeToValidateAction = 5f;

        [Header("Rigidbody Configuration")]
        [SerializeField] [Range(5, 200)] int maxRigidbodiesInScreen;

        public List<ChildDestruction> childDestructions;

        [SerializeField] [Range(5, 200)] int maxCollidersInScreen;
        [SerializeField] [Range(5, 200)] int disableCollidersInScreen;

        public List<Rigidbody> rigidbodiesDataInScreen;

        public List<Rigidbody> collidersDataInScreen;

        void Awake()
        {
            // Assigned unconditionally, so the last DestructionManager to wake becomes Instance.
            Instance = this;
        }

        void Start()
        {
            InvokeRepeating(nameof(ValidateQuantityElements), 1f, timeToValidateAction);
        }

        void ValidateQuantityElements()
        {
            // Example: with a limit of 5 and six entries whose second and fourth are grounded,
            // both are frozen and removed, leaving four; airborne pieces stay listed.
            if (rigidbodiesDataInScreen.Count >= maxRigidbodiesInScreen)
            {
                for (var i = 0; i < rigidbodiesDataInScreen.Count; i++)
                {
                    if (!childDestructions[i].isOnFloor) continue;

                    rigidbodiesDataInScreen[i].isKinematic = true;
                    childDestructions.RemoveAt(i);
                    rigidbodiesDataInScreen.RemoveAt(i);
                    // Stepping back keeps the entry that shifted into this index from being
                    // skipped.
                    i--;
                }
            }
        }

        void CleanData()
        {
            
        }
    }
}
