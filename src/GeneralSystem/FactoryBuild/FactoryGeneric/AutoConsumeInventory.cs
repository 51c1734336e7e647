/*
 * Each time this object is enabled, it asks a FactoryObjectsManage to create one entity at a
 * chosen position and then switches itself off. Re-enabling it creates another entity.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric
{
    public class AutoConsumeInventory : MonoBehaviour
    {
        [SerializeField] FactoryObjectsManage factory;
        [SerializeField] ObjectScriptableObject entityObjectCreate;
        
        public bool useLocalTransform = true;
        /// <summary>
        /// Only read when useLocalTransform is false; otherwise OnEnable overwrites it with this
        /// object's world position.
        /// </summary>
        [ConditionalPropertyInverse("useLocalTransform")]public Vector3 positionerTransform;
        
        void OnEnable()
        {
            if (useLocalTransform)
            {
                positionerTransform = transform.position;
            }
            
           // The factory is also passed as the owner, so the created object's RecycleObject is
           // configured to go back to this same factory.
           factory.Create(entityObjectCreate.idInInventory, factory, positionerTransform);
           // Turning itself off lets the next SetActive(true) fire OnEnable again and create one
           // more entity.
           gameObject.SetActive(false);
        }
    }
}
