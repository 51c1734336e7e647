/*
 * Moves this object onto the boss target every frame through ObjectTargetBossManager.Instance.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric.Targets
{
    public class TargetBossUpdate : MonoBehaviour
    {
        void Update()
        {
            transform.position = ObjectTargetBossManager.Instance.targetBoss.position;
        }
    }
}
