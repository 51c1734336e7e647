/*
 * Singleton front to the FactoryObjectsManage on the same GameObject. Request turns an object
 * definition into its idInInventory and asks the factory to create that object at a position.
 * Awake must have run before any Request, since Awake fills _factory.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object
{
    [RequireComponent(typeof(FactoryObjectsManage))]
    public class ObjectManagerGeneric : MonoBehaviour
    {
        private FactoryObjectsManage _factory;
        public static ObjectManagerGeneric Instance { get; set; }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("There are more on Instance for RecollectManager.");
            }

            _factory = GetComponent<FactoryObjectsManage>();
        }


        public EntityObjectCreate Request(ObjectScriptableObject pool, Vector3 position)
        {
            return _factory.Create(pool.idInInventory, _factory, position);
        }
    }
}
