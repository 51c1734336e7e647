/*
 * Chooses a destination for each object the factory creates and starts its movement. While enabled
 * it listens to factoryObjectsManage.OnActionObjectCreated. For each created object that has a
 * MoveObjectJob, it sets toTarget according to typeAreaBossAttack (which BubbleChangeType can
 * switch) and calls Activate; objects without one are ignored.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric.Targets;
using RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using Random = UnityEngine.Random;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater
{
    public class BubbleManagerComponent : MonoBehaviour
    {
        public FactoryObjectsManage factoryObjectsManage;
        [ConditionalHide("typeAreaBossAttack", 1)][Range(0.1f, 100f)]public float rangeAroundPlayer = 8f;

        public Transform[] positionBubbleToGo;
        
        /// <summary>
        /// Index of the last target used in ToSpecifiedTarget mode. Starting at -1 sends the first
        /// object to positionBubbleToGo[0].
        /// </summary>
        private int _index = -1;
        public TypeAreaBossAttack typeAreaBossAttack;

        private void OnEnable()
        {
            // Pairing the subscription with the unsubscribe in OnDisable stops a disabled manager
            // from handling objects and avoids adding the handler twice on re-enable.
            factoryObjectsManage.OnActionObjectCreated += OnObjectCreated;
        }

        private void OnDisable()
        {
            factoryObjectsManage.OnActionObjectCreated -= OnObjectCreated;
        }

        /// <summary>
        /// Adds a random offset within a sphere of radius range to from, then passes that point and
        /// the player's position to Helpers.GetExtendPlayerPosition for the final target.
        /// </summary>
        public Vector3 GenerateRandomAroundBoss(Vector3 from, float range)
        {
            Vector3 randomOffset = Random.insideUnitSphere * range;
            return Helpers.GetExtendPlayerPosition(from + randomOffset, ObjectTargetPlayerManager.Instance.playerTransform.position);
        }
        
        public Vector3 GenerateRandomAround(Vector3 from, float range)
        {
            Vector3 randomOffset = Random.insideUnitSphere * range;
            return Helpers.GetExtendPlayerPosition(from + randomOffset, ObjectTargetPlayerManager.Instance.playerTransform.position);
        }
        
        private void OnObjectCreated(GameObject objectCreated)
        {
            if(!objectCreated.TryGetComponent<MoveObjectJob>(out var moveObjectJob)) return;
            
            switch (typeAreaBossAttack)
            {
                // ManagedByBoss scatters targets around the player's position, while AroundPlayer
                // scatters them around the created object's own position.
                case TypeAreaBossAttack.ManagedByBoss:
                    moveObjectJob.toTarget = 
                        GenerateRandomAroundBoss(ObjectTargetPlayerManager.Instance.playerTransform.position, rangeAroundPlayer);
                    break;
                case TypeAreaBossAttack.AroundPlayer:
                    moveObjectJob.toTarget = GenerateRandomAround(moveObjectJob.gameObject.transform.position, rangeAroundPlayer);
                    break;
                case TypeAreaBossAttack.ToSpecifiedTarget:
                    // Cycles through positionBubbleToGo in order: with three targets, objects go
                    // to 0, 1, 2, then 0 again once _index wraps to -1.
                    _index++;
                    moveObjectJob.toTarget = positionBubbleToGo[_index].position;
                    if (_index == positionBubbleToGo.Length - 1)
                    {
                        _index = -1;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            moveObjectJob.Activate();
        }
    }
}
