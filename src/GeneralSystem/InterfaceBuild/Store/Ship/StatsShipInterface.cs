using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.Store.Ship
{
    /// <summary>
    /// Store stat bars, one filled Image per ship stat.
    /// </summary>
    public class StatsShipInterface : MonoBehaviour
    {
        [SerializeField] private Image imageSpeed;
        [SerializeField] private Image imageLife;
        [SerializeField] private Image imageShield;
        [SerializeField] private Image imageDurability;
        [SerializeField] private Image imageBootsSpeed;
        [SerializeField] private Image imageSensibility;

        public void Execute()
        {
            
        }

        private static void UpdateSlow(float fill, Image image)
        {
            // Unity clamps fillAmount to 0–1, so fill is a fraction; for example, 0.5 fills half the
            // bar.
            image.fillAmount = fill;
        }
    }
}
