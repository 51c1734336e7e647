/*
 * A singleton front for the FactoryObjectsManage on the same GameObject. Request passes the
 * asset's idInInventory and a position to the factory's Create and returns the created
 * EntityObjectCreate.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.LevelAdministratorBuild
{
    [RequireComponent(typeof(FactoryObjectsManage))]
    public class LevelObjectsManage : MonoBehaviour
    {
        private FactoryObjectsManage _factory;

        public static LevelObjectsManage Instance { get; set; }

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it", gameObject);
            }

            // _factory is fetched even on a duplicate instance, so that instance's own Request
            // still reaches a factory.
            _factory = GetComponent<FactoryObjectsManage>();
        }

        public EntityObjectCreate Request(ObjectScriptableObject pool, Vector3 position)
        {
            return _factory.Create(pool.idInInventory, _factory, position);
        }
    }
}
