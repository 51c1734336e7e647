/*
 * A scene-wide entry point for the player's object interactions. Request creates pooled objects
 * through the FactoryObjectsManage on the same object, and Recollect applies the reward of a
 * collected item. Damageable passes a damage tag on to whoever subscribed to
 * OnCollisionWithDamageable.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using RaldaLor.Scripts.UtilsBuild;
using System;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object
{
    [RequireComponent(typeof(FactoryObjectsManage))]
    public class ObjectManagerPlayer : MonoBehaviour
    {
        public static ObjectManagerPlayer Instance { get; set; }
        private FactoryObjectsManage _factory;
        public Action<string> OnCollisionWithDamageable;
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                // A duplicate only logs; it still sets up its own factory, while Instance keeps
                // the first.
                GameLog.LogError("Duplicate instance, please fix it");
            }

            _factory = GetComponent<FactoryObjectsManage>();
        }

        public EntityObjectCreate Request(ObjectScriptableObject pool, Vector3 position)
        {
            // Looks up the pool entry by its idInInventory; the factory is also passed to itself.
            return _factory.Create(pool.idInInventory, _factory, position);
        }

        /// <summary>
        /// None is rejected with a warning. Each listed collectable kind forwards valueData to the
        /// item's data, and any other kind throws. A world element is accepted only as KeysAccess,
        /// with no further action here, and other values throw. Any other TypeObject falls through
        /// with no effect.
        /// </summary>
        public void Recollect(TypeObject type, TypeObjectCollectable typeObjectCollectable, TypeObjectWorldElements typeObjectWorldElements, DataItemSettings data, string valueData)
        {
            if (type == TypeObject.None)
            {
                GameLog.LogWarning("Is not set the none collectable", gameObject);
                return;
            }

            //The logic for collecting elements that will be awarded to the player occurs here
            //like coins, tokens, lives, etc.
            if (type == TypeObject.Collectable)
            {
                switch (typeObjectCollectable)
                {
                    case TypeObjectCollectable.EnergeticPlasma:
                        data.ExecuteOperation(valueData);
                        break;
                    case TypeObjectCollectable.PlatinumParts:
                        data.ExecuteOperation(valueData);
                        break;
                    case TypeObjectCollectable.ElementalComponents:
                        data.ExecuteOperation(valueData);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(typeObjectCollectable), typeObjectCollectable, null);
                }
            }

            if (type == TypeObject.WorldElement)
            {
                if (typeObjectWorldElements != TypeObjectWorldElements.KeysAccess)
                {
                    throw new ArgumentOutOfRangeException(nameof(typeObjectWorldElements), typeObjectWorldElements, null);
                }
            }
        }


        //remember that in this problem I have nothing in health, each object is asigned a tag
        public void Damageable(string customTagDamage)
        {
            // Writes a debug line, then notifies subscribers; with none subscribed, the tag is
            // dropped.
            Debug.Log("mio");
            //recibe un parametro tipo de daño
            OnCollisionWithDamageable?.Invoke(customTagDamage);
        }
    }
}
