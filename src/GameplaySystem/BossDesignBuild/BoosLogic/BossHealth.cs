/*
 * Tracks boss health across three phases, each with a durability multiplier on incoming damage.
 * Ini must run first to fill health and enter phase 1. TakeDamage scales positive damage, fires
 * OnBossDeath and Die at zero, then checks for a crossed threshold and fires OnBossChangePhase.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic
{
    public class BossHealth : MonoBehaviour
    {
        public float maxHealth = 10000f;
        /// <summary>
        /// These are multipliers on incoming damage: 0.5 means half of each hit is applied.
        /// </summary>
        public float durabilityPhase1 = 0.5f;
        public float durabilityPhase2 = 0.7f;
        public float durabilityPhase3 = 0.9f;
        /// <summary>
        /// Absolute health values, compared with currentHealth after each damaging hit.
        /// </summary>
        public float phase2HealthThreshold = 5000f;
        public float phase3HealthThreshold = 2000f;
        public float durabilityCurrentPhase = 0.5f;
    
        public float currentHealth;
        
        public Action OnBossChangePhase;
        public BossState currentBossState;
        public Action OnBossDeath;
        
        public void Ini()
        {
            currentHealth = maxHealth;
            durabilityCurrentPhase = durabilityPhase1;
            currentBossState = BossState.Phase1;
        }

        public float TakeDamage(float damage)
        {
            // Negative damage heals: subtracting -200 adds 200, with no durability scaling and no
            // phase check, and health is not capped at maxHealth.
            if (damage < 0)
            {
                Debug.Log("Boss Take life => " + damage);
                currentHealth -= damage;
                return currentHealth;
            }
            
            // Example: 1000 damage in phase 1 (durability 0.5) removes 500, taking 10000 to 9500.
            // In phase 3 (0.9) the same hit removes 900.
            float damageToApply = damage * durabilityCurrentPhase;
            currentHealth -= damageToApply;
        
            Debug.Log("Boss Take damage => " + damage);
        
            // Death fires OnBossDeath (for any listener) before Die.
            if (currentHealth <= 0)
            {
                OnBossDeath?.Invoke();
                Die();
            }

            CheckPhase();
            return currentHealth;
        }
        
        public void Die()
        {
            Debug.Log("Boss Defeated!");
            Destroy(gameObject);
            InterfaceManager.Instance.SetVictory();
        }
        
        /// <summary>
        /// Phase 3 is checked first; phase 2 applies only above the phase 3 threshold.
        /// </summary>
        private void CheckPhase()
        {
            // currentBossState makes each change fire once. A single hit that takes phase 1
            // straight below phase3HealthThreshold skips phase 2.
            if (currentHealth <= phase3HealthThreshold && currentBossState != BossState.Phase3)
            {
                durabilityCurrentPhase = durabilityPhase3;
                currentBossState = BossState.Phase3;
                OnBossChangePhase.Invoke();
            }
    
            if (currentHealth > phase3HealthThreshold && currentHealth <= phase2HealthThreshold &&
                currentBossState != BossState.Phase2)
            {
                durabilityCurrentPhase = durabilityPhase2;
                currentBossState = BossState.Phase2;
                OnBossChangePhase.Invoke();
            }
        }
    }
}
