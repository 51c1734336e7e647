/*
 * Moves registered objects along a path made of this object's child positions, running the
 * movement each physics step as a Burst-compiled parallel transform job. Awake snapshots the child
 * positions once, so children moved or added later do not change the path. AddObjectToMove
 * attaches a MoveFollow holding the object's node index and keeps its Transform in a parallel
 * list, and the two lists must stay aligned by index. FixedUpdate copies the indexes into native
 * arrays, runs the job to completion, writes the advanced indexes back and drops objects that
 * passed the last node.
 */
using System.Collections.Generic;
using Unity.Burst;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Jobs;

namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.MoveSys.MoveAsync
{
    public class MoveAsync : MonoBehaviour
    {
        public bool isInGameplay;

        [Header("Path Configuration System")]
        [SerializeField] [HideInInspector] public GameObject nodeParent;
        
        private Vector3[] _nodePositions;
        private List<MoveFollow> _objectApplyFollow;
        private List<Transform> _objectTransforms;

        private float _spawnDelay;

        private void Awake()
        {
            nodeParent = gameObject;
            _objectApplyFollow = new List<MoveFollow>();
            _objectTransforms = new List<Transform>();
            _nodePositions = new Vector3[nodeParent.transform.childCount];
            for (var x = 0; x < _nodePositions.Length; x++)
            {
                _nodePositions[x] = nodeParent.transform.GetChild(x).position;
            }
        }

        private void FixedUpdate()
        {
            if (!isInGameplay) return;
            if (_objectApplyFollow.Count < 0) return;
            
            var stopThePath = false;
            var stopIndex = 0;

            // TempJob allocations are disposed later in this same FixedUpdate, because the job
            // completes before the method returns.
            var objectsNodeIndexes = new NativeArray<int>(_objectApplyFollow.Count, Allocator.TempJob);
            // One place per object, since worker threads add without growing the list.
            var objectsToRemove = new NativeList<int>(_objectApplyFollow.Count, Allocator.TempJob);
            var nodesPositions = new NativeArray<Vector3>(_nodePositions, Allocator.TempJob);

            for (var x = 0; x < objectsNodeIndexes.Length; x++)
                objectsNodeIndexes[x] = _objectApplyFollow[x].nodeIndex;

            var job = new MoveObjectsJob
            {
                TimeGame = Time.deltaTime,
                SpeedMovement = 1,
                SpeedRotation = 1,
                ObjectsNodeIndexes = objectsNodeIndexes,
                Nodes = nodesPositions,
                ObjectToRemove = objectsToRemove.AsParallelWriter()
            };
            // Built in the same list order as objectsNodeIndexes, so the job's index refers to the
            // same object in both. The second argument sets the desired job count.
            var transformAccessArray = new TransformAccessArray(_objectTransforms.ToArray(), 8);
            var jobHandle = job.Schedule(transformAccessArray);
            // Complete blocks until every transform has moved, so the native arrays can be read on
            // the main thread right after.
            jobHandle.Complete();
            // Workers add in any order; sorted, so the removal below can go from the highest index.
            objectsToRemove.Sort();

            for (var x = 0; x < objectsNodeIndexes.Length; x++)
            {
                // An object flagged stopThePath keeps its old node index. Only the last flagged
                // object in the list is remembered and removed at the end.
                if (_objectApplyFollow[x].stopThePath)
                {
                    stopThePath = true;
                    stopIndex = x;
                }
                else 
                    _objectApplyFollow[x].nodeIndex = objectsNodeIndexes[x];
            }

            // The indexes come from job positions; removed highest first, so each removal leaves
            // the indexes still waiting in the list in place.
            for (var x = objectsToRemove.Length - 1; x >= 0; x--) 
                RemoveEnemy(objectsToRemove[x]);
         
            objectsNodeIndexes.Dispose();
            objectsToRemove.Dispose();
            transformAccessArray.Dispose();
            nodesPositions.Dispose();
            
            if (!stopThePath) return;
            _objectApplyFollow.RemoveAt(stopIndex);
            _objectTransforms.RemoveAt(stopIndex);
        }

        private void OnDisable()
        {
            _objectApplyFollow.Clear();
            _objectTransforms.Clear();
        }
        
        /// <summary>
        /// nodeIndex starts at its default 0, so each new object first heads for the first child
        /// node.
        /// </summary>
        public void AddObjectToMove(GameObject obj)
        {
            _objectApplyFollow.Add(obj.gameObject.AddComponent<MoveFollow>());
            _objectTransforms.Add(obj.transform);
        }

        /// <summary>
        /// Removes from both lists at the same index to keep them aligned.
        /// </summary>
        private void RemoveEnemy(int objectIndex)
        {
            _objectTransforms.RemoveAt(objectIndex);
            _objectApplyFollow.RemoveAt(objectIndex);
        }
    }
    
    public class MoveFollow : MonoBehaviour
    {
        public int nodeIndex;
        public GameObject baseObject;
        public bool stopThePath;
        public MoveFollow(GameObject gameObject,int index)
        {
            baseObject = gameObject;
            nodeIndex = index;
        }
    }

    [BurstCompile]
    public struct MoveObjectsJob : IJobParallelForTransform
    {
        public float TimeGame;
        public float SpeedMovement;
        public float SpeedRotation;
        [NativeDisableParallelForRestriction] public NativeArray<Vector3> Nodes;
        [NativeDisableParallelForRestriction] public NativeArray<int> ObjectsNodeIndexes;
        public NativeList<int>.ParallelWriter ObjectToRemove;

        /// <summary>
        /// Each call moves one transform at most SpeedMovement times TimeGame toward its current
        /// node and turns it toward that node. Landing exactly on the node advances the index, and
        /// passing the final node queues the object for removal. Example: with 3 nodes, arriving at
        /// node 2 makes the index 3, which equals Nodes.Length.
        /// </summary>
        public void Execute(int index, TransformAccess transform)
        {
            transform.position = Vector3.MoveTowards(transform.position, Nodes[ObjectsNodeIndexes[index]],
                SpeedMovement * TimeGame);
            // LookRotation is skipped at a zero offset, where there is no direction to face.
            if (Nodes[ObjectsNodeIndexes[index]] - transform.position != Vector3.zero)
                transform.rotation = Quaternion.Lerp(transform.rotation,
                    Quaternion.LookRotation(Nodes[ObjectsNodeIndexes[index]] - transform.position),
                    SpeedRotation * TimeGame);
            if (transform.position != Nodes[ObjectsNodeIndexes[index]]) return;

            ObjectsNodeIndexes[index]++;
            if (ObjectsNodeIndexes[index] != Nodes.Length) return;
            
            ObjectToRemove.AddNoResize(index);
        }
    }
}
