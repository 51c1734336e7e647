/*
 * Holds the gameplay HUD elements for turbo, slow-down, hyper dash, gas and oxygen, and lets other
 * code show or hide each one through Instance. Each Modified method passes its flag straight to
 * SetActive on one object, so true shows it and false hides it. The first instance to wake becomes
 * Instance; later ones log an error and keep the first.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{

    public class InterfaceGameplayControls : MonoBehaviour
    {

        [SerializeField] private GameObject   turbo;

        [SerializeField] private GameObject  slowDown;

        [SerializeField] private GameObject  hyperDash;

        [SerializeField] private GameObject gasIndicator;

        [SerializeField] private GameObject oxygenIndicator;

        public static InterfaceGameplayControls Instance { get; set; } 
        
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
            }
        }

        public void ModifiedTurbo(bool state) => turbo.SetActive(state);   
        
        public void ModifiedSlowDown(bool state) => slowDown.SetActive(state);   
        
        public void ModifiedHyperDash(bool state) => hyperDash.SetActive(state);   
        
        public void ModifiedGasIndicator(bool state) => gasIndicator.SetActive(state);   
        
        public void ModifiedOxygenIndicator(bool state) => oxygenIndicator.SetActive(state);   
        
    }

}
