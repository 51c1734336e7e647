/*
 * Disables the assigned circleCollider when an object tagged Player enters this object's trigger.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.Attack.AreaIncrease
{
    public class TempCode : MonoBehaviour
    {
        public MeshCollider circleCollider;

        void Start()
        {

        }

        void Update()
        {

        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.tag == "Player")
            {
                circleCollider.enabled = false;
            }
        }
    }
}
