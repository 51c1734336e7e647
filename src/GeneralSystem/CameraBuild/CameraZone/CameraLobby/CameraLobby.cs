/*
 * Exposes the lobby's start-game camera through a static Instance that the first object to awake
 * claims. StartGame deactivates that camera's object, and later instances only log an error.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.CameraBuild.CameraZone.CameraLobby
{
    public class CameraLobby : MonoBehaviour
    {
        public Transform cameraStartGame;
        
        public static CameraLobby Instance {
            get; 
            set;
        }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                UtilsBuild.GameLog.LogError("There are other Instance, please fix.", gameObject);
            }
        }

        public void StartGame()
        {
            cameraStartGame.gameObject.SetActive(false);
        }
    }
}
