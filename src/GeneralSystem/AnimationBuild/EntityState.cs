/*
 * Inspector data that holds player and NPC flags together with matching state values; nothing here
 * stops both flags from being set.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.AnimationBuild
{
    public class EntityState : MonoBehaviour
    {
        public bool isForPlayer;
        [ConditionalProperty("isForPlayer")] 
        public PlayerState playerState;
        public bool isForNpc;
        
        [ConditionalProperty("isForNpc")] 
        public NpcState npcState;
    }
}
