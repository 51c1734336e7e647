/*
 * One-shot trigger: enabling it activates every object in feelAttacks, then deactivates itself so
 * a later enable fires them all again.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater
{
    public class MixersAttacks : MonoBehaviour
    {
        [SerializeField] private GameObject[] feelAttacks;
        
        private void OnEnable()
        {
            foreach (GameObject singleAttack in feelAttacks)
            {
                singleAttack.SetActive(true);
            }
            gameObject.SetActive(false);
        }
    }
}
