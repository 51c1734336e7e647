/*
 * Places factory objects onto a list of anchor transforms and tracks them so they can be returned.
 * Group mode spawns every configured element; Individual mode returns whatever is currently
 * spawned and spawns just the element at a given index. When saving is on, Start loads a stored
 * index and applies it, and every SetCurrentElementComponent call saves the index it received. All
 * spawning goes through the FactoryObjectsManage on the same GameObject, which Awake caches.
 */
using System;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using RaldaLor.Scripts.UtilsBuild;
using JetBrains.Annotations;
using UnityEngine;
using Object = UnityEngine.Object;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactorySpecially
{
    [RequireComponent(typeof(FactoryObjectsManage))]
    public class FactorySpeciallyComponent : MonoBehaviour
    {
        /// <summary>
        /// Chooses between spawning all elements (Group) and spawning one chosen element
        /// (Individual).
        /// </summary>
        public TypeFactoryComponent typeFactoryComponent;
        
        [Header("Components Settings")]
        public bool staySamePosition;
        public List<Transform> positionComponent;
        /// <summary>
        /// Group mode only: spawns objectScriptableObjects[0] once at every anchor instead of one
        /// of each element.
        /// </summary>
        public bool useSameComponent;
        public ObjectScriptableObject[] objectScriptableObjects;

        [Header("General Settings")] public bool useLocalSetup = true;
        
        [Header("Save System")]
        public bool useSaveData;
        public DataItemSettings saveValueInfo;
        
        /// <summary>
        /// Filled by RequestComponent with each successful spawn; RecycleFactory releases and
        /// clears it.
        /// </summary>
        public List<GameObject> entities;
        
        FactoryObjectsManage _factoryObjectsManage;
        
        void Awake()
        {
            _factoryObjectsManage = GetComponent<FactoryObjectsManage>();
            
            Init();
        }

        void Start()
        {
            if (useSaveData)
            {
                saveValueInfo.AwakeFunctions();
                saveValueInfo.LoadData();
            }

            if (useSaveData)
            {
                // The stored text must parse as a 16-bit number. For example, a stored "2" makes
                // Individual mode spawn element 2; Group mode ignores the value.
                SetCurrentElementComponent(Convert.ToInt16(saveValueInfo.dataSave));   
            }
        }

        void SetConfigure()
        {
            if (useLocalSetup)
            {
                
            }
        }

        public void Init()
        {
        }

        public void SetCurrentElementComponent(int index)
        {
            if (typeFactoryComponent == TypeFactoryComponent.Group)
            {
                if (useSameComponent)
                {
                    foreach (Transform point in positionComponent)
                    {
                        // Every copy is created at its own point and parented to it.
                        RequestComponent(objectScriptableObjects[0], point.position, VFXBuild.ModeEffect.Follow, point);
                    }
                }
                else
                {
                    // Without staySamePosition, positionComponent needs at least as many entries
                    // as objectScriptableObjects, because element i uses anchor i.
                    for (var i = 0; i < objectScriptableObjects.Length; i++)
                    {
                        if (staySamePosition)
                        {
                            RequestComponent(objectScriptableObjects[i], positionComponent[0].position, VFXBuild.ModeEffect.Follow, positionComponent[0]);
                        }
                        else
                        {
                            RequestComponent(objectScriptableObjects[i], positionComponent[i].position, VFXBuild.ModeEffect.Follow, positionComponent[i]);
                        }
                    }                
                }
            }
            else if (typeFactoryComponent == TypeFactoryComponent.Individual)
            {
                // Returning the previous objects first keeps only the newly chosen element on
                // screen. Group mode does not do this, so each Group call adds another full set.
                RecycleFactory();

                if (staySamePosition)
                {
                    RequestComponent(objectScriptableObjects[index], positionComponent[0].position, VFXBuild.ModeEffect.Follow, positionComponent[0]);   
                }
                else
                {
                    // The index must be valid in both objectScriptableObjects and
                    // positionComponent.
                    RequestComponent(objectScriptableObjects[index], positionComponent[index].position, VFXBuild.ModeEffect.Follow, positionComponent[index]);
                }
            }

            if (useSaveData)
            {
                // The index is saved in both modes, even though Group mode does not use it.
                saveValueInfo.SaveData(index.ToString());
            }
        }

        /// <summary>
        /// Creates one object from the factory at a position, records it in entities and, in Follow
        /// mode, parents it to followThisObject.
        /// </summary>
        void RequestComponent(ObjectScriptableObject pool, Vector3 position, VFXBuild.ModeEffect modeEffect, [CanBeNull] Transform followThisObject)
        {
            EntityObjectCreate returnEntity = _factoryObjectsManage.Create(pool.idInInventory, _factoryObjectsManage, position);

            // A failed creation is neither recorded nor parented.
            if (returnEntity == null)
                return;
            
            entities.Add(returnEntity.ObjectPool);
            
            switch (modeEffect)
            {
                // InSite leaves the object at its world position with no parent.
                case VFXBuild.ModeEffect.InSite:
                    break;
                case VFXBuild.ModeEffect.Follow:
                    
                    // SetParent keeps the world position by default, so the object stays where it
                    // was created and then moves with the anchor.
                    returnEntity.ObjectPool.transform.SetParent(followThisObject);
                    
                    break;
                default:
                    // Any other mode throws after the object has already been added to entities.
                    throw new ArgumentOutOfRangeException(nameof(modeEffect), modeEffect, null);
            }
        }

        public void CleanUpFactoryComponents()
        {
            
        }

        public void RecycleFactory()
        {
            if (entities.Count == 0)
                return;
            
            // An entity without a RecycleObject is logged, and it still drops out of the list when
            // it is cleared below.
            foreach (GameObject entity in entities)
            {
                if (entity.TryGetComponent(out RecycleObject entityRecycle))
                {
                    entityRecycle.ReleaseObject();
                }
                else
                {
                    GameLog.LogError("The GameObject doesnt have recycleObject, please check", null);
                }
            }
            entities.Clear();
        }
    }
}
