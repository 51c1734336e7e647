/*
 * Requests objects from the player object manager and immediately releases each one, once, when
 * the component starts. For each configured ObjectScriptableObject it makes quantityPoolObjets
 * requests at this object's position, so two entries with quantities 3 and 5 make 8 requests in
 * all.
 */
using UnityEngine;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric
{
    public class ActivatorRecycleObjects : MonoBehaviour
    {
        public ObjectScriptableObject[] objectsActivate;
        
        void Start()
        {
            Active();
        }
        
        void Active()
        {
            // An empty array returns at once; a null array would throw on Length.
            if (objectsActivate.Length == 0) return;
            
            foreach (ObjectScriptableObject pool in objectsActivate)
            {
                // A quantity of zero or less makes no requests for that entry.
                for (int i = 0; i < pool.quantityPoolObjets; i++)
                {
                    // Only objects carrying a RecycleObject are released; any other object stays
                    // as the request left it.
                    if (ObjectManagerPlayer.Instance.Request(pool, transform.position).ObjectPool.TryGetComponent(out RecycleObject recycleObject))
                    {
                        recycleObject.Release();
                    }
                }
            }
        }
    }
}
