using System;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.UtilsBuild;
using JetBrains.Annotations;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.VFXBuild
{
    /// <summary>
    /// Singleton version of VfxManager for player effects; it behaves the same way.
    /// </summary>
    public class VfxPlayerManager : MonoBehaviour
    {
        public FactoryObjectsManage factoryVfxScriptableObject;
        public static VfxPlayerManager Instance { get; set; }
        
        private void Awake()
        {
            // Only the first instance is kept; later ones log an error and do not replace
            // Instance.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("There are more on Instance for VfxPlayerManager.");
            }
        }

        /// <summary>
        /// Request effect.pool references from assets and position to create
        /// </summary>
        /// <param name="pool"></param>
        /// <param name="position"></param>
        /// <param name="modeEffect"></param>
        /// <param name="followThisObject"></param>
        /// <returns></returns>
        public GameObject RequestEffect(ObjectScriptableObject pool,Vector3 position, [CanBeNull]ModeEffect modeEffect, [CanBeNull] Transform followThisObject)
        {
            // The pooled object is created at position before any parenting takes place.
            var pooledObject = factoryVfxScriptableObject.Create(pool.idInInventory, factoryVfxScriptableObject, position);
            switch (modeEffect)
            {
                case ModeEffect.Follow:
                    // SetParent keeps world position by default, so the effect stays where it was
                    // spawned and then moves with the target.
                    pooledObject.ObjectPool.transform.SetParent(followThisObject);
                    break;
                case ModeEffect.InSite:
                    break;
                default:
                    // Modes other than Follow or InSite throw after the object has been pulled from
                    // the pool.
                    throw new ArgumentOutOfRangeException(nameof(modeEffect), modeEffect, null);
            }
            return pooledObject.ObjectPool;
        }
    }
}
