/*
 * Publishes the boss target transform through a static Instance, set in Awake and then passed to
 * SingletonChecker.CheckSingleton.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric.Targets
{
    public class ObjectTargetBossManager : MonoBehaviour
    {
        public static ObjectTargetBossManager Instance;

        public Transform targetBoss;
        void Awake()
        {
            Instance = this;
            
            SingletonChecker.CheckSingleton(ref Instance);
        }
    }
}
