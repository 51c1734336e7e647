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
        /// Takes raw boss health and maps it to a 0..1 fill of the boss's maximum health over a 0.5
        /// second tween per bar.
        /// </summary>
        public void UpdateHealthBoss(float valueCurrentLife)
        {
            foreach (Image bossSlider in bossLifeIndicator)
            {
                // Example: 2500 of a 10000 maximum gives 0.25.
                float fillTarget = valueCurrentLife / BossControllerManager.Instance.MaxLifeBoss();
                DOVirtual.Float(bossSlider.fillAmount, fillTarget, 0.5f, valueFrom =>
                {
                    Helpers.UpdateSlow(valueFrom, bossSlider);
                });
            }
        }
    }
}
