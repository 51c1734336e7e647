/*
 * Takes prepared objects from the InventoryObjectsManage on the same GameObject and puts them into
 * the scene. Create fetches an entity by id, tells its RecycleObject which ids and factory it
 * belongs to, places it, activates it and raises OnActionObjectCreated. Release and CleanUpFactory
 * pass straight through to the inventory. Create and the other calls need Awake to have cached the
 * inventory first.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric
{
    [RequireComponent(typeof(InventoryObjectsManage))]
    public class FactoryObjectsManage : MonoBehaviour
    {
        InventoryObjectsManage _inventoryObjectsManage;

        /// <summary>
        /// Listeners receive the object after it has been positioned and activated, and only for
        /// successful creations.
        /// </summary>
        public Action<GameObject> OnActionObjectCreated;

        void Awake()
        {
            _inventoryObjectsManage = GetComponent<InventoryObjectsManage>();
        }

        public EntityObjectCreate Create(int idFactory, FactoryObjectsManage factoryObjectsManage, Vector3 position)
        {
            EntityObjectCreate entityObjectCretae = _inventoryObjectsManage.RequestObject(idFactory);

            // A null entity means the inventory could not supply one for this id; callers get null
            // and must check for it.
            if (entityObjectCretae == null)
            {
                GameLog.LogWarning("The Factory there arent enough objects. Please Check!", gameObject);
                return null;
            }
            
            if (entityObjectCretae.ObjectPool.TryGetComponent(out RecycleObject recycleObject))
            {
                // The ids and owning factory are set while the object is still inactive, so its
                // enable-time code already sees them once SetActive(true) runs.
                recycleObject.SetConfiguration(entityObjectCretae.IDObject, entityObjectCretae.IDFactory, factoryObjectsManage);
            }
            else
            {
                GameLog.LogError("The Object doesnt have RecycleObject", gameObject);
            }

            // The object is moved before it is activated, so it appears directly at the target
            // position.
            entityObjectCretae.ObjectPool.transform.position = position;
            entityObjectCretae.ObjectPool.SetActive(true);
            
            OnActionObjectCreated?.Invoke(entityObjectCretae.ObjectPool);
            
            return entityObjectCretae;
        }

        public void Release(int id, int factory)
        {
            // Returns the object with this id and factory index to the inventory.
            _inventoryObjectsManage.RecycleObject(id, factory);
        }
        
        public void CleanUpFactory()
        {
            _inventoryObjectsManage.CleanUp();
        }
    }
}
