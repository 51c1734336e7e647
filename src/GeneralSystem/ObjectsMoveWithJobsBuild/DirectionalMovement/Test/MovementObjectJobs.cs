/*
 * Test driver that moves MoveObjectLoop objects along their path points with a parallel transform
 * job on every FixedUpdate. Registered data sits in parallel lists sharing one index, and AddToJob
 * appends to all of them and returns that index. After the job completes, arrived indices are
 * handled from the highest down: Cycle objects advance to their next point, wrapping to the first,
 * and Unique objects are hidden and dropped from the lists. positionToGo is then rebuilt from each
 * remaining object's current point, which is how both kinds of change reach the next run.
 */
using System;
using System.Collections.Generic;
using RaldaLor.Scripts.UtilsBuild;
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.Jobs;
using Random = UnityEngine.Random;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement.Test
{
    public class MovementObjectJobs : MonoBehaviour
    {
        public List<MoveObjectLoop> moveObjects;
        public List<Transform> objectTransforms;
        public List<float> speedObjects;
        public List<float> speedObjectsRotation;
        public List<float> maxDistance;
        public List<Vector3> positionToGo;
        private void Start()
        {
       
            // Adds a target for each object already listed in moveObjects; objects registered
            // later through AddToJob bring their own.
            for (var idObject = 0; idObject < moveObjects.Count; idObject++)
            {
                positionToGo.Add(moveObjects[idObject].positionToRow[moveObjects[idObject].currentPositionInRow].position); 
            }
        }

        private void FixedUpdate()
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so each run advances
            // the objects by one physics tick.
            if (objectTransforms != null) { ExecuteMovementJob(); }
        }
        
        public int AddToJob(MoveObjectLoop moveObjectScript,Transform entity, float speed, float rotationSpeed, float maxDistanceTo, Vector3 positionTo)
        {
            maxDistance.Add(maxDistanceTo);
            moveObjects.Add(moveObjectScript);
            objectTransforms.Add(entity.transform);
            speedObjects.Add(speed);
            speedObjectsRotation.Add(rotationSpeed);
            positionToGo.Add(positionTo);
            // The index matches every list because all were appended together; a later Unique
            // removal shifts it down for every object after the removed one.
            return objectTransforms.Count -1;
        }
        
        void ExecuteMovementJob()
        {
            var positionToGoArray = new NativeArray<Vector3>(positionToGo.ToArray(), Allocator.TempJob);
            var speedObjectArray = new NativeArray<float>(speedObjects.ToArray(), Allocator.TempJob);
            var maxDistanceArray = new NativeArray<float>(maxDistance.ToArray(), Allocator.TempJob);
            var speedObjectRotationArray =
                new NativeArray<float>(speedObjectsRotation.ToArray(), Allocator.TempJob);
            // One place per object, since worker threads add without growing the list.
            var objectsInWaitingArray = new NativeList<int>(objectTransforms.Count, Allocator.TempJob);
           
            MoveEntityJobs moveEntityJobs = new MoveEntityJobs()
            {
                TimeGame = Time.deltaTime,
                SpeedMovement = speedObjectArray,
                SpeedRotation = speedObjectRotationArray,
                Nodes = positionToGoArray, 
                ObjectToArrive = objectsInWaitingArray.AsParallelWriter(),
                MaxDistance = maxDistanceArray
                
               
            };
            TransformAccessArray transformAccessArray = new TransformAccessArray(objectTransforms.ToArray(), 16);
            JobHandle jobHandle = moveEntityJobs.Schedule(transformAccessArray);
                // Blocks until every transform has moved, so arrivals can be read in this same
                // step.
                jobHandle.Complete();
                // Workers add in any order; sorted, so the loop below can go from the highest index.
                objectsInWaitingArray.Sort();

                // Copied out so the NativeList can be disposed with the other inputs before the
                // loop.
                NativeArray<int> idsToUpdateValues = objectsInWaitingArray.ToArray(Allocator.TempJob);
                
                speedObjectArray.Dispose();
                speedObjectRotationArray.Dispose();
                transformAccessArray.Dispose();
                positionToGoArray.Dispose();
                maxDistanceArray.Dispose();
                objectsInWaitingArray.Dispose();

                // Highest index first, so a removal does not shift the indices still to handle.
                for (int k = idsToUpdateValues.Length - 1; k >= 0; k--)
                {
                    int index = idsToUpdateValues[k];
                    try
                    {
                        // Skips a Unique object that was already marked as arrived.
                        if (moveObjects[index].arriveToPosition) continue;
                        //TypeMoveObject.Cycle
                        if (moveObjects[index].TypeMoveObject == TypeMoveObject.Cycle)
                        {
                            moveObjects[index].currentPositionInRow += 1;
                            // Wraps to the first point: with 3 points, index 2 becomes 3, equals
                            // Count and is reset to 0.
                            if (moveObjects[index].currentPositionInRow == moveObjects[index].positionToRow.Count)
                            {
                                moveObjects[index].currentPositionInRow = 0;
                            }
                        }

                        //TypeMoveObject.Unique
                        if (moveObjects[index].TypeMoveObject == TypeMoveObject.Unique)
                        {
                            if (!moveObjects[index].arriveToPosition)
                            {
                                moveObjects[index].arriveToPosition = true;
                                speedObjects[index] = 0;
                                moveObjects[index].MeshRenderer.enabled = false;
                                // After this removal positionToGo is one entry longer than the
                                // other lists until the rebuild below brings it back into line.
                                moveObjects.RemoveAt(index);
                                objectTransforms.RemoveAt(index);
                                speedObjects.RemoveAt(index);
                                speedObjectsRotation.RemoveAt(index);
                                maxDistance.RemoveAt(index);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception, such as an index past the end of a list, is logged with
                        // that index and the loop moves on.
                        GameLog.LogWarning(e + "Hay un problema al validar algunos valores de la lista, favor validar: Index=" + index,null);
                    }
                   

                    // Rebuilt after each handled arrival from the current point of every object
                    // still in moveObjects, so targets stay aligned with the shortened lists and
                    // Cycle objects get their new point; when nothing arrived this loop does not
                    // run and positionToGo is left as it was.
                    positionToGo.Clear();
                    foreach (var t in moveObjects)
                    {
                        positionToGo.Add(t.positionToRow[t.currentPositionInRow].position);
                    }
                }
                // TempJob memory has to be released within a few frames, so this last allocation
                // is disposed right after the loop.
                idsToUpdateValues.Dispose();
            
        }
    }


    /// <summary>
    /// Burst-compiled job that steps each transform toward its node, turns it to face the node and
    /// reports it while it is within its own MaxDistance.
    /// </summary>
    [BurstCompile]
    public struct MoveEntityJobs : IJobParallelForTransform
    {
        public float TimeGame;
        [NativeDisableParallelForRestriction] public NativeArray<Vector3> Nodes;
        [NativeDisableParallelForRestriction] public NativeArray<float> SpeedMovement;
        [NativeDisableParallelForRestriction] public NativeArray<float> SpeedRotation;
        [NativeDisableParallelForRestriction] public NativeArray<float> MaxDistance;
        public NativeList<int>.ParallelWriter ObjectToArrive;

        public void Execute(int index, TransformAccess transform)
        {
            // MoveTowards never passes the node: speed 3 with a 0.02 timestep moves at most 0.06
            // units.
            transform.position = Vector3.MoveTowards(transform.position, Nodes[index],
                SpeedMovement[index] * TimeGame);

            // Unity's Vector3 comparison is approximate, so LookRotation is skipped once the
            // object sits on the node.
            if (Nodes[index] - transform.position != Vector3.zero)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, 
                Quaternion.LookRotation(Nodes[index] - transform.position),
                   (SpeedRotation[index] * TimeGame));
            }


            // Reported on every run while within range, including runs after arriving; the list
            // holds one slot per object.
            if (Vector3.Distance(transform.position, Nodes[index]) < MaxDistance[index])
            {
                ObjectToArrive.AddNoResize(index);
            }
        }
    }
}
