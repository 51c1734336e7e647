using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic
{
    public class BossInterfaceManager : MonoBehaviour
    {
        public static BossInterfaceManager Instance;

        [SerializeField] private Image[] bossLifeIndicator;
        [SerializeField] private TextMeshProUGUI[] bossLifeText;

        private void Awake()
        {
            Instance = this;
            SingletonChecker.CheckSingleton(ref Instance);
        }

        /// <summary>
        /// Takes raw boss health and maps it to a 0..1 fill over a 0.5 second tween per bar.
        /// </summary>
        public void UpdateHealthBoss(float valueCurrentLife)
        {
            float currentBossLife = valueCurrentLife;

            foreach (Image bossSlider in bossLifeIndicator)
            {
                // Dividing by 100 twice equals dividing by 10000, matching the default maxHealth.
                // Example: 2500 gives 0.25.
                float calculated = (currentBossLife / 100) / 100;
                DOVirtual.Float(bossSlider.fillAmount, calculated, 0.5f, valueFrom =>
                {
                    Helpers.UpdateSlow(valueFrom, bossSlider);
                });
            }
        }
    }
}
