/*
 * Holds globally reachable player references and a start flag that other scripts read; StartGame
 * sets the flag, and nothing here clears it.
 */
using RaldaLor.Scripts.GeneralSystem.CameraBuild.CameraZone.CameraLobby;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild
{
    public class GeneralManagerPlayer : MonoBehaviour
    {
        public static GeneralManagerPlayer Instance { get; set; }

        public Transform playerBody;
        public Transform playerCamera;
        public Transform pjSkinComponent;

        public Vector3 directionControls;

        public bool gameIsStart;

        void Awake()
        {
            // Each Awake overwrites the static, so the last one to run wins.
            Instance = this;
        }

        public void StartGame()
        {
            gameIsStart = true;
        }
    }
}
