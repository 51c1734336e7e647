using System.Globalization;
using RaldaLor.Scripts.GeneralSystem.DamageManager;
using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GameplaySystem.PlayerBuild.Interface
{
    public class PlayerInterfaceManager : MonoBehaviour
    {
        
        public static PlayerInterfaceManager Instance;
        
        public Image[] imageHealth;
        [SerializeField] private TextMeshProUGUI[] bossLifeText;
        // The health the text last counted to, on the same 0 to 100 scale; full at the start.
        private int _shownHealth = 100;

        /// <summary>
        /// The newest instance is assigned before the singleton check runs.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            SingletonChecker.CheckSingleton(ref Instance);
        }


        private void OnDisable()
        {
            DamageManager.Instance.OnHealthPlayerChange -= ChangeHealthPlayer;
        }

        /// <summary>
        /// valueAffect is the new health on a 0 to 100 scale: the end of the text tween and the
        /// bar target.
        /// </summary>
        public void ChangeHealthPlayer(int valueAffect)
        {
            int fromValue = _shownHealth;
            _shownHealth = valueAffect;

            foreach (TextMeshProUGUI text in bossLifeText)
            {
                // Counts the text from the health shown before to the current health over 0.5 s.
                // For example, 80 to 60 shows "80/100" down to "60/100".
                DOVirtual.Int(fromValue, DamageManager.Instance.CurrentHealth(), 0.5f, value =>
                {
                    text.text = value.ToString(CultureInfo.InvariantCulture) + "/100";
                });
                
                
            }
            foreach (Image image in imageHealth)
            {
                // Converts to a fill amount. For example, 75 becomes 0.75.
                float valueEnd = valueAffect / 100f;
                DOVirtual.Float(image.fillAmount, valueEnd, 0.5f, valueFrom =>
                {
                    Helpers.UpdateSlow(valueFrom, image);
                });
            }
            
            
        }
        
    }
}
