/*
 * Applies its damage to the player once each time it is enabled, unless the player is already
 * dead, then deactivates itself when autoDisable is set.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.DamageManager
{
    public class DamageComponent : MonoBehaviour
    {
        [SerializeField] [Range(1, 500)] int damage;
        [SerializeField] bool autoDisable;
        [SerializeField] [Range(0.01f, 20f)] float autoDisableTime;

        void OnEnable()
        {
            if (!DamageManager.Instance.alreadyDead) DamageManager.Instance.ReceiveDamage(damage);

            if (autoDisable) gameObject.SetActive(false);
        }

        void DisableGame()
        {
            transform.gameObject.SetActive(false);
        }
    }
}
