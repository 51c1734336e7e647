/*
 * Pools GameObjects, one row per ObjectScriptableObject asset. OnEnable allocates the rows and,
 * when autoCreateAndDestroy is set, instantiates quantityPoolObjets copies of each asset's prefab;
 * OnDisable then destroys the idle ones. RequestObject hands out the next free slot, marking it in
 * use on the asset and lowering objectsAvailable. RecycleObject deactivates the copy and frees the
 * slot again. Slot states and counters live on the assets while the copies live here, so both must
 * use the same row and slot indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric
{
    public class InventoryObjectsManage : MonoBehaviour
    {
        [SerializeField] ObjectScriptableObject[] ObjectsTypePlayerInitial; //What object generate as player children
        [SerializeField] bool autoLoadAssetsReference = true;
        [ConditionalProperty("autoLoadAssetsReference")] [SerializeField] bool autoCreateAndDestroy = true; // At start of scene generate the children object and destroy when end the scene

        Scene _activeScene;
        ObjectEntity[][] _bankObjectsTypePlayer; // [Id object][Reutilize in Pool]
        /// <summary>
        /// Set in OnDestroy so RecycleObject calls arriving during teardown return early.
        /// </summary>
        bool _destroyedGameObject;

        void Awake()
        {
            ValidateData();
        }

        void OnEnable()
        {
            SetupVars();

            if (autoCreateAndDestroy) InitializeObjectsPool(); // Generate object pool
        }

        void OnDisable()
        {
            if (autoCreateAndDestroy) CleanUp(); //in disable call cleanup
        }

        void OnDestroy()
        {
            _destroyedGameObject = true;
        }

        void ValidateData()
        {
            // Compares every pair of asset names and logs each match without removing anything;
            // names A, B, A log one error for A.
            var namesScriptableObjects =
                ObjectsTypePlayerInitial.Select(t => t.name).ToList();
            for (var indexName = 0; indexName < namesScriptableObjects.Count; indexName++)
            for (var indexNameNext = indexName + 1; indexNameNext < namesScriptableObjects.Count; indexNameNext++)
                if (namesScriptableObjects[indexName] == namesScriptableObjects[indexNameNext])
                    GameLog.LogError("There are duplicate scriptableObject : " + namesScriptableObjects[indexName],
                        gameObject);
        }

        void SetupVars()
        {
            _bankObjectsTypePlayer = new ObjectEntity[ObjectsTypePlayerInitial.Length][];

            // Each row gets one slot per pooled copy; slots stay null until
            // GenerateObjetsEnumerator fills them.
            for (var index = 0; index < _bankObjectsTypePlayer.Length; index++)
                _bankObjectsTypePlayer[index] = new ObjectEntity[ObjectsTypePlayerInitial[index].quantityPoolObjets];
        }

        void InitializeObjectsPool()
        {
            GenerateObjetsEnumerator(ObjectsTypePlayerInitial);
        }

        public EntityObjectCreate RequestObject(int idFactory) // Return the object ready to use in the world env
        {
            // Returns null with a warning once every copy of this pool is handed out; idFactory
            // must be a valid index into the asset array.
            if (ObjectsTypePlayerInitial[idFactory].objectsAvailable == 0)
            {
                GameLog.LogWarning(ObjectsTypePlayerInitial[idFactory].objectIdentifier.objectEntity.name +
                                   ": Arrive to maximum object pool, u need control the Object Better, Fix it!!",
                    gameObject);
                return null;
            }

            // Wraps the cursor so the increment below lands on slot 0: with three copies, a cursor
            // at 2 becomes -1 and then 0.
            if (ObjectsTypePlayerInitial[idFactory].lastObjectUse + 1 ==
                ObjectsTypePlayerInitial[idFactory].quantityPoolObjets)
                ObjectsTypePlayerInitial[idFactory].lastObjectUse = -1;

            // idInInventory is the asset's row, set during generation to its position in the
            // array, so here it names the same pool as idFactory.
            var idObject = ObjectsTypePlayerInitial[idFactory].idInInventory;


            ObjectsTypePlayerInitial[idFactory].lastObjectUse++;

            // If that slot is in use, the loop walks forward, wrapping at the end, for up to
            // quantityPoolObjets steps and stops at the first free slot. Example with three
            // copies, a cursor left at 0 and states Use, Use, NoUse: the cursor moves to 1, then
            // 2, and stops.
            if (ObjectsTypePlayerInitial[idObject].objectIdentifier.stateObjects[
                    ObjectsTypePlayerInitial[idObject].lastObjectUse] == StateObject.Use)
                for (var index = 0; index < ObjectsTypePlayerInitial[idObject].quantityPoolObjets; index++)
                {
                    if (ObjectsTypePlayerInitial[idObject].objectIdentifier.stateObjects[
                            ObjectsTypePlayerInitial[idObject].lastObjectUse] != StateObject.Use) break;

                    if (ObjectsTypePlayerInitial[idFactory].lastObjectUse + 1 ==
                        ObjectsTypePlayerInitial[idFactory].quantityPoolObjets)
                        ObjectsTypePlayerInitial[idFactory].lastObjectUse = -1;

                    ObjectsTypePlayerInitial[idObject].lastObjectUse++;
                }

            var returnObject = _bankObjectsTypePlayer[idObject][
                ObjectsTypePlayerInitial[idObject].lastObjectUse].objectEntity;

            // Marking the slot in use keeps later requests and CleanUp away from it.
            ObjectsTypePlayerInitial[idObject].objectIdentifier.stateObjects[
                    ObjectsTypePlayerInitial[idObject].lastObjectUse] =
                StateObject.Use;

            ObjectsTypePlayerInitial[idFactory].objectsAvailable--;

            // IDObject is the slot index; passing it with IDFactory to RecycleObject frees that
            // same slot.
            return new EntityObjectCreate
            {
                ObjectPool = returnObject,
                IDFactory = idFactory,
                IDObject = ObjectsTypePlayerInitial[idObject].lastObjectUse
            };
        }

        /// <summary>
        /// Arguments are the slot first and the row second, matching EntityObjectCreate's IDObject
        /// and IDFactory.
        /// </summary>
        public void RecycleObject(int idObject, int idFactory)
        {
            if (_destroyedGameObject) return;

            _bankObjectsTypePlayer[idFactory][idObject].objectEntity.transform.parent = null;
            _bankObjectsTypePlayer[idFactory][idObject].objectEntity.transform.position = new Vector3(0, 0, 0);
            _bankObjectsTypePlayer[idFactory][idObject].objectEntity.SetActive(false);

            ObjectsTypePlayerInitial[idFactory].objectIdentifier.stateObjects[idObject] = StateObject.NoUse;

            ObjectsTypePlayerInitial[idFactory].objectsAvailable++;
        }

        void GenerateObjetsEnumerator(IReadOnlyList<ObjectScriptableObject> objetsEntity)
        {
            var tempObjects = new List<List<ObjectEntity>>();

            for (var index = 0; index < objetsEntity.Count; index++)
            {
                var pool = objetsEntity[index];
                // Clean then Setup resets the asset's counters, marks every copy available and
                // allocates state arrays of quantityPoolObjets entries, which are filled below.
                pool.Clean();
                pool.Setup();

                var subList = new List<ObjectEntity>();

                for (var indexEntity = 0; indexEntity < pool.quantityPoolObjets; indexEntity++)
                {
                    var createdObject = Instantiate(objetsEntity[index].objectIdentifier.objectEntity,
                        transform.position, Quaternion.identity);

                    var entity = new ObjectEntity
                    {
                        objectEntity = createdObject
                    };

                    subList.Add(entity);

                    pool.objectIdentifier.idObject[indexEntity] = indexEntity;
                    pool.objectIdentifier.stateObjects[indexEntity] = StateObject.NoUse;
                }

                // The row index is stored on the asset so RequestObject can find this pool's row.
                pool.idInInventory = tempObjects.Count;

                tempObjects.Add(subList);
            }

            for (var indexL = 0; indexL < tempObjects.Count; indexL++)
                _bankObjectsTypePlayer[indexL] = tempObjects[indexL].ToArray();
        }

        public void CleanUp()
        {
            // Copies still marked in use are left in the scene, yet each row is cleared
            // afterwards, so the pool keeps no reference to them.
            for (var indexMemoryPool = 0; indexMemoryPool < _bankObjectsTypePlayer.Length; indexMemoryPool++)
            {
                for (var index = 0; index < _bankObjectsTypePlayer[indexMemoryPool].Length; index++)
                {
                    if (ObjectsTypePlayerInitial[indexMemoryPool].objectIdentifier.stateObjects[index] == StateObject.Use)
                    {
                        GameLog.LogWarning("There are object in use, the object will be recycle", gameObject);
                        continue;
                    }

                    Destroy(_bankObjectsTypePlayer[indexMemoryPool][index].objectEntity);
                }

                Array.Clear(_bankObjectsTypePlayer[indexMemoryPool], 0, _bankObjectsTypePlayer[indexMemoryPool].Length);
            }
        }
    }

    /// <summary>
    /// Per-slot arrays sized by Setup; an index into stateObjects is the same slot index that
    /// RequestObject returns.
    /// </summary>
    [Serializable]
    public class ObjectIdentifier
    {
        public int[] idObject;
        public StateObject[] stateObjects;
        public GameObject objectEntity;
    }

    [Serializable]
    public class ObjectEntity
    {
        public GameObject objectEntity;
    }

    public class EntityObjectCreate
    {
        public int IDFactory;
        public int IDObject;
        public GameObject ObjectPool;
    }
}
