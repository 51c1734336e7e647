/*
 * Caps the frame rate at startup to the inspector value, which the slider keeps between 30 and
 * 300.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild
{
    public class GeneralGameSettings : MonoBehaviour
    {
        [SerializeField,Range(30,300)]
        private int frameRate = 300;
        
        
        void Start()
        {
            // Vsync is off so the frame-rate target takes effect.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = -1;
            Application.targetFrameRate = frameRate;
        }

       
    }
}
