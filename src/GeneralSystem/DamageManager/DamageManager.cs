/*
 * Holds the player's health and turns damage and healing into feedback. ReceiveDamage treats a
 * negative amount as healing and cuts positive hits to a third. It flags death once health reaches
 * 0, then reports the new value through OnHealthPlayerChange, which Init connects to
 * PlayerInterfaceManager.
 */
using RaldaLor.Scripts.GameplaySystem.PlayerBuild.Interface;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.DamageManager
{
    public class DamageManager : MonoBehaviour
    {
        public static DamageManager Instance { get; set; }

        public int maxHealth = 100;
        public int currentHealth;

        public InteractionFeelMinimal OnPlayerDieFeel;
        public InteractionFeelMinimal OnPlayerHealingFeel;

        public bool alreadyDead;

        void Awake()
        {
            if (Instance == null)
                Instance = this;
            else
                GameLog.LogError("Duplicate instance, please fix it", gameObject);

            currentHealth = maxHealth;
        }

        public void Init()
        {
            // Each call adds one more subscription, so the interface handler runs once per Init
            // call made.
            OnHealthPlayerChange += PlayerInterfaceManager.Instance.ChangeHealthPlayer;
            currentHealth = maxHealth;
            alreadyDead = false;
        }

        public void ReceiveDamage(int damage)
        {
            // Once dead, both damage and healing are ignored until Init clears the flag.
            if (alreadyDead) return;

            if (damage < 0)
            {
                // Subtracting a negative adds it: -20 raises health by 20, with no cap at
                // maxHealth here.
                currentHealth -= damage;
                OnPlayerHealingFeel.ExecuteFeeling(true);
                OnHealthPlayerChange?.Invoke(currentHealth);
                return;
            }

            // Only a third of the damage is applied, using integer division, but a hit removes at
            // least 1: 10 removes 3, and 2 removes 1.
            currentHealth -= Mathf.Min(damage, Mathf.Max(1, damage / 3));
            // A damage of 0 removes nothing yet still logs and reports health.
            Debug.Log("<color=yellow>PLAYER TAKE DAMAGE</color>");

            if (currentHealth <= 0)
            {
                alreadyDead = true;
                Debug.Log("<color=red>PLAYER DEAD</color>");
                OnPlayerDieFeel.ExecuteFeeling(true);
            }

            OnHealthPlayerChange?.Invoke(currentHealth);
        }

        public int CurrentHealth()
        {
            return currentHealth;
        }

        public System.Action<int> OnHealthPlayerChange;
    }
}
