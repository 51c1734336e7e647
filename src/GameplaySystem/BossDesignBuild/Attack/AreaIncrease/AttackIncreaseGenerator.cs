/*
 * Each F1 press spawns one damage-increase zone from the prefab at a random floor position, and
 * that zone is destroyed timeAlive seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.Attack.AreaIncrease
{
    public class AttackIncreaseGenerator : MonoBehaviour
    {
        public List<GameObject> gameObjectDamageIncrease = new List<GameObject>();
        [SerializeField]
        private GameObject prefabDamageIncrease;
        public float timeAlive = 20f;

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.F1))
            {
                Generate();
            }
        }

        private void Generate()
        {
            // Both bounds are int literals, so the int overload of Random.Range runs and excludes
            // its upper bound: X and Z are whole numbers from -15 to 14, and Y is fixed at -0.7.
            GameObject zoneDamageIncrease =Instantiate(prefabDamageIncrease, new Vector3(Random.Range(-15, 15), -0.7f, Random.Range(-15, 15)), Quaternion.identity);
            Destroy(zoneDamageIncrease, timeAlive);
        }
    }
}
