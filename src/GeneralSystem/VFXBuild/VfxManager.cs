using System;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using JetBrains.Annotations;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.VFXBuild
{
    /// <summary>
    /// Places a pooled effect at a position and can attach it to a moving target.
    /// </summary>
    public class VfxManager : MonoBehaviour
    {
        public FactoryObjectsManage factoryVfxScriptableObject;
        
        /// <summary>
        /// Request effect.pool references from assets and position to create
        /// </summary>
        /// <param name="pool"></param>
        /// <param name="position"></param>
        /// <param name="modeEffect"></param>
        /// <param name="followThisObject"></param>
        /// <returns></returns>
        public GameObject RequestEffect(ObjectScriptableObject pool,Vector3 position, [CanBeNull] ModeEffect modeEffect, [CanBeNull] Transform followThisObject)
        {
            // The pool asset's idInInventory chooses which pooled object the factory creates.
            var pooledObject = factoryVfxScriptableObject.Create(pool.idInInventory, factoryVfxScriptableObject, position);
            switch (modeEffect)
            {
                case ModeEffect.Follow:
                    // Follow needs followThisObject; a null parent detaches the effect to the
                    // scene root.
                    pooledObject.ObjectPool.transform.SetParent(followThisObject);
                    break;
                case ModeEffect.InSite:
                    break;
                default:
                    // Any mode other than Follow or InSite throws after the object has already been
                    // taken from the pool.
                    throw new ArgumentOutOfRangeException(nameof(modeEffect), modeEffect, null);
            }
            return pooledObject.ObjectPool;
        }
    }
}
