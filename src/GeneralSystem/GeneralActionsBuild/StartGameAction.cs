/*
 * Starts the game when this component is enabled: it plays the optional feedback, then starts the
 * player manager and the lobby camera.
 */
using RaldaLor.Scripts.GeneralSystem.CameraBuild.CameraZone.CameraLobby;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild
{
    public class StartGameAction : MonoBehaviour
    {
        public InteractionFeelComponent interactionFeelComponent;
        private void OnEnable()
        {
            Execute();
        }

        private void OnDisable()
        {
            
        }

        void Execute()
        {
            // Once the flag is set, later enables return here with no feedback and no camera
            // change.
            if(GeneralManagerPlayer.Instance.gameIsStart) 
                return;
            
            if(interactionFeelComponent != null)
                interactionFeelComponent.FeelGeneric();
            
            GeneralManagerPlayer.Instance.StartGame();
            CameraLobby.Instance.StartGame();
        }

        public void Stop()
        {
            interactionFeelComponent.FeelGeneric();
        }
    }
}
