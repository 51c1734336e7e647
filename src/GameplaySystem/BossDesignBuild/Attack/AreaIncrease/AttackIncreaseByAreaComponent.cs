/*
 * Grows its object's local scale every frame along scaleDirection while isScaling is set, and logs
 * when a collider tagged Player enters its trigger.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.Attack.AreaIncrease
{
    public class AttackIncreaseByAreaComponent : MonoBehaviour
    {
        MeshCollider meshCollider;
        
        /// <summary>
        /// Per-axis growth rate. With the default (1, 0, 1) the area widens on X and Z but keeps
        /// its height.
        /// </summary>
        public Vector3 scaleDirection = new Vector3(1, 0, 1);
        public bool isScaling = true;
        public float speedScale = 1f;

        void Awake()
        {
            meshCollider = GetComponent<MeshCollider>();
        }

        private void Update()
        {
            if (isScaling)
            {
                // Multiplying by deltaTime makes growth per second rather than per frame: with
                // speedScale 1, X and Z scale each gain one unit per second at any frame rate.
                transform.localScale += scaleDirection * (speedScale * Time.deltaTime);
            }
        }

        private void OnCollisionEnter(Collision other)
        {
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                Debug.Log("Player collision");
            }
        }
    }
}
