/*
 * Ties pausing to this component's enabled state: enabling stops scaled time, disabling sets it
 * back to 1, and each change plays the optional feedback.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild
{
    public class PauseManager : MonoBehaviour
    {
        public InteractionFeelComponent interactionFeelComponent;
        private void OnEnable()
        {
            TogglePause(true);
        }
        
        private void OnDisable()
        {
            TogglePause(false);
        }

        private void TogglePause(bool pauseState)
        {
            // Resuming writes 1, not whatever timeScale was set before the pause.
            Time.timeScale = pauseState ? 0 : 1;
            
            if(interactionFeelComponent != null)
                interactionFeelComponent.FeelGeneric();
        }
    }
}
