/*
 * Scene-wide singleton that BubbleComponent calls to slow the player while a black hole pulls and
 * to restore normal speed when the pull ends.
 */
using RaldaLor.Scripts.UtilsBuild;
using Temp;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater
{
    public class NotificationBubbleManager : MonoBehaviour
    {
        public static NotificationBubbleManager Instance;
        public UnderwaterPhysicsMovement player;

        private void Awake()
        {
            Instance = this;
            SingletonChecker.CheckSingleton(ref Instance);
        }
        
        public void BlackHole(bool state)
        {
            if (state)
            {
                // Fixes the player's speed at 2 and clears CanModifiedSpeed; the false branch
                // hands back to the player's ResetSpeed.
                player._moveSpeed = 2;
                player.CanModifiedSpeed = false;
            }
            else
            {
                player.ResetSpeed();
            }
        }
    }
}
