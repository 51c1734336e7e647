/*
 * While enabled, fires feelShoot at once and then every coldDownBetweenShots seconds. After
 * coldDownBetweenShots * quantityShooting seconds it deactivates its own GameObject, which cancels
 * the repeat.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.Attack.Shooting
{
    public class AutoShootingSetting : MonoBehaviour
    {
        public int quantityShooting;
        public float coldDownBetweenShots;
        public InteractionFeelLite feelShoot;

        private void OnEnable()
        {
            // Example: quantityShooting 3 with a 0.5 cooldown gives a 1.5 second limit, with shots
            // starting at 0 in 0.5 second steps until the object disables.
            float limit = coldDownBetweenShots * quantityShooting;
            InvokeRepeating(nameof(Shooting), 0f, coldDownBetweenShots);
            Invoke(nameof(AutoDisableShooting), limit);
        }

        private void OnDisable()
        {
            CancelInvoke(nameof(Shooting));
        }

        public void Shooting()
        {
            feelShoot.ExecuteFeeling(true);
        }

        public void AutoDisableShooting()
        {
            gameObject.SetActive(false);
        }
        
    }
}
