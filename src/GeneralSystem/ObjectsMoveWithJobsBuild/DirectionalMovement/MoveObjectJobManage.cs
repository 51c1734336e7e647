/*
 * Moves many registered objects at once with a parallel transform job, then pauses, reverses,
 * resets or releases each one when it reaches its target. Per-object settings live in parallel
 * lists that share one index: IntoJob appends an entry and returns that index, and ExitJob removes
 * it and renumbers the later movers. Awake picks the throttle rate, then each permitted Update
 * copies the lists into native arrays, runs the job to completion and reads back which indices
 * arrived. Arrived objects are paused through canExecutes and either handed to their mover's
 * ExitObjectFromJob or resumed later by the ResetValueIsMovement coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using RaldaLor.Scripts.UtilsBuild;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.Jobs;
using Debug = UnityEngine.Debug;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement
{
    /// <summary>
    /// Class for Manage Job Movement Entities
    /// </summary>
    public class MoveObjectJobManage : MonoBehaviour
    {
        [SerializeField] private bool setInstance = false;
        /// <summary>
        /// When true, Update returns at once, so nothing moves and no arrivals are handled;
        /// coroutines already started still finish.
        /// </summary>
        public bool disableActions;
        public static MoveObjectJobManage Instance { get; set; }


        /// <summary>
        /// Every list from here to typeModeJobs holds one entry per registered object at the same
        /// index; IntoJob and ExitJob change all of them together, and ExecuteJob relies on their
        /// lengths staying equal when it copies them into native arrays.
        /// </summary>
        [Header("Settings Jobs")] 
        public  List<MoveObjectJob> MoveObjectJobs;
        
        public List<Transform> objetsTransforms;

        /// <summary>
        /// False pauses an object: the job skips it until ResetValueIsMovement sets the entry back
        /// to true.
        /// </summary>
        public List<bool> canExecutes ;

        public List<Vector3> positionsOrigin ;
        
        public List<Vector3> positionsToGo ;
        
        public List<Vector3> rotationsOrientation ;

        /// <summary>
        /// Forward heads for positionsToGo and Backward for positionsOrigin; only Return mode flips
        /// it.
        /// </summary>
        public List<DirectionMove> directionMoves ;

        /// <summary>
        /// Seconds an arrived object stays paused before ResetValueIsMovement releases it.
        /// </summary>
        public List<float> timeToRevertActions;

        public List<float> speedMovements;
        
        public List<float> speedRotations;

        public List<TypeModeJob> typeModeJobs;

        public bool usePlayerBodyToGo;
        
        /// <summary>
        /// Half-width of the random movement speed range: speed 10 with margin 5 draws from 5 to
        /// 15.
        /// </summary>
        [SerializeField, Range(1, 100)]
        private float randomSpeedMovementMargin;

        /// <summary>
        /// Centre of the random rotation range rather than its spread: IntoJob draws between this
        /// margin minus the speed and this margin plus the speed.
        /// </summary>
        [SerializeField, Range(1, 500)]
        private float randomSpeedRotationMargin;

        /// <summary>
        /// True reads the rate from frameRateOptions through FrameRateHelper; false takes
        /// FrameRateByObjects.CurrentFrameRateByObjectsOptimize once in Awake.
        /// </summary>
        [SerializeField, Tooltip("Local useGlobalFrameRate?")]
        private bool useLocalFrameRate = true;

        [SerializeField, Tooltip("FrameRateOptions"), ConditionalProperty(nameof(useLocalFrameRate))]
        FrameRateOptions frameRateOptions;

        /// <summary>
        /// Set only in Awake, so later changes to the options or to the global rate are not picked
        /// up.
        /// </summary>
        private int _currentFrameRate = 1;
        /// <summary>
        /// Counts Update calls up to _maxCallCount, where it wraps.
        /// </summary>
        private int _callCount = 0;
        private int _maxCallCount = 0;
        private void Awake()
        {
            // Instance is claimed only when setInstance is on and no instance exists yet; an
            // object without setInstance does nothing while Instance is still null, and any object
            // logs an error once another already holds it.
            if (setInstance && Instance == null)
                Instance = this;
            else if(Instance != null)
            {
                GameLog.LogError("There are other instance of this object, please fix it", gameObject);
            }
            // Must run before the first Update, since CanExecute reads _currentFrameRate and
            // _maxCallCount.
            FrameRateAdministration();
        }

        void Update()
        {
            if(disableActions)
                return;

            // Also avoids allocating native containers and scheduling a job when nothing is
            // registered.
            if(objetsTransforms.Count == 0) return;
            if(CanExecute())
            {
                ExecuteJob();
                
               
            }
        }

        /// <summary>
        /// Registers one object across every parallel list and returns its index; ExitJob renumbers
        /// it when an earlier entry is removed.
        /// </summary>
        public int IntoJob(MoveObjectJob moveObjectJob, Transform transformObject, float speedMove,
            bool canUseRandomSpeedMove, float speedRotate, bool canUseRandomRotation, Vector3 positionOrigin,
            Vector3 positionToGo, Vector3 orientationRotation, float timeToRevertAction, TypeModeJob typeModeJob)
        {
           MoveObjectJobs.Add(moveObjectJob);
           objetsTransforms.Add(transformObject);
           if (canUseRandomSpeedMove)
           {
               // Float Random.Range can return either bound; with a margin above the speed, such
               // as speed 2 and margin 5, the draw spans -3 to 7, and the job does not move an
               // object whose speed is 0 or less.
               speedMove = Random.Range(speedMove - randomSpeedMovementMargin, speedMove + randomSpeedMovementMargin);
           }

           speedMovements.Add(speedMove);
            if (canUseRandomRotation)
            {
                float valueStart = randomSpeedRotationMargin - speedRotate;
                // Keeps the lower bound positive: margin 100 and speed 150 give -50, raised to
                // 0.1, so the draw spans 0.1 to 250.
                if (valueStart < 0) valueStart = 0.1f;
                speedRotate = Random.Range(valueStart, randomSpeedRotationMargin + speedRotate);
            }
            
            speedRotations.Add(speedRotate);
            // New entries start active and heading Forward.
            canExecutes.Add(true);
           positionsOrigin.Add(positionOrigin);
           positionsToGo.Add(positionToGo);
           rotationsOrientation.Add(orientationRotation);
           directionMoves.Add(DirectionMove.Forward);
           timeToRevertActions.Add(timeToRevertAction);
           typeModeJobs.Add(typeModeJob);
           // The index matches the position in every list because all of them were appended
           // together just above; ExitJob needs it to remove the same entry everywhere.
           return MoveObjectJobs.Count - 1;
        }

        /// <summary>
        /// Removing an entry shifts every later index down by one; the later objects are renumbered.
        /// </summary>
        public void ExitJob(int idElement)
        {
            MoveObjectJobs.RemoveAt(idElement);
            objetsTransforms.RemoveAt(idElement);
            speedMovements.RemoveAt(idElement);
            speedRotations.RemoveAt(idElement);
            canExecutes.RemoveAt(idElement);
            positionsOrigin.RemoveAt(idElement);
            positionsToGo.RemoveAt(idElement);
            rotationsOrientation.RemoveAt(idElement);
            directionMoves.RemoveAt(idElement);
            timeToRevertActions.RemoveAt(idElement);
            typeModeJobs.RemoveAt(idElement);
            // Example: removing index 2 of 5 leaves 4 entries, and the movers that were at 3 and 4
            // get idObjectInJob 2 and 3.
            for (int i = idElement; i < MoveObjectJobs.Count; i++)
            {
                MoveObjectJobs[i].idObjectInJob = i;
            }
        }
        
        
        /// <summary>
        /// With the global rate, _maxCallCount is left at 0, so CanExecute resets the counter on
        /// every call and FrameRateHelper sees a count of 1 from the second call on.
        /// </summary>
        private void FrameRateAdministration()
        {
            if (!useLocalFrameRate)
            {
                _currentFrameRate = FrameRateByObjects.CurrentFrameRateByObjectsOptimize;
                return;
            }

            _currentFrameRate = FrameRateHelper.FrameRateAdministration(frameRateOptions);
            _maxCallCount = FrameRateHelper.MaxCounter(_currentFrameRate);
        }
        
        private bool CanExecute()
        {
            
            // The decision uses the count as it was before this call's reset and increment.
            bool canExecute = FrameRateHelper.CalculateFrameRate(_callCount, _currentFrameRate);
            
            // The counter runs from 0 up to _maxCallCount, then is reset to 0 and incremented, so
            // after the first wrap it cycles from 1 to _maxCallCount.
            if (_callCount >= _maxCallCount)
            {
                _callCount = 0;
            }

            
            _callCount++;
            return canExecute;
        }

        private void ExecuteJob()
        {
            // ToArray copies each list; the job only reads these copies and writes transforms, so
            // every state change goes back through the managed lists in the loop below.
            var canExecutesArray = new NativeArray<bool>(canExecutes.ToArray(), Allocator.TempJob);
            var positionsOriginArray = new NativeArray<Vector3>(positionsOrigin.ToArray(), Allocator.TempJob);
            var positionsToArray = new NativeArray<Vector3>(positionsToGo.ToArray(), Allocator.TempJob);
            var rotationArray = new NativeArray<Vector3>(rotationsOrientation.ToArray(), Allocator.TempJob);
            var directionMovesArray = new NativeArray<DirectionMove>(directionMoves.ToArray(), Allocator.TempJob);
            var speedMovementsArray = new NativeArray<float>(speedMovements.ToArray(), Allocator.TempJob);
            var speedRotationsArray = new NativeArray<float>(speedRotations.ToArray(), Allocator.TempJob);
            // Filled by the job with the indices of objects that reached their destination this
            // run; one place per object, since worker threads add without growing the list.
            var objectsInWaitingArray = new NativeList<int>(objetsTransforms.Count, Allocator.TempJob);
            

            var moveJobTransformsStruct = new Struct.MoveJobTransformsStruct()
            {
                CanExecutes = canExecutesArray,
                PositionsFrom = positionsOriginArray,
                PositionsGo = positionsToArray,
                RotationsOrientation = rotationArray,  
                DirectionMoves = directionMovesArray,
                SpeedMovements = speedMovementsArray, 
                SpeedRotations = speedRotationsArray,
                ObjectInWaiting = objectsInWaitingArray.AsParallelWriter(),
                TimeGame = Time.deltaTime
            };

            // The second argument is the desired job count used to split the transforms into
            // batches.
            TransformAccessArray transformAccessArray = new TransformAccessArray(objetsTransforms.ToArray(), 16);
            JobHandle jobHandle = moveJobTransformsStruct.Schedule(transformAccessArray);
              // Completing at once blocks the main thread until every transform has moved, so the
              // arrival list can be read and every container disposed within this frame.
              jobHandle.Complete();
            // Workers add in any order; sorted, so the loop below can go from the highest index.
            objectsInWaitingArray.Sort();

               

               
               
            // Arrived objects are paused here; the coroutine re-enables them after their wait time
            // unless they leave the scene.
            // Highest index first, so an exit does not shift the indices still to handle.
            if (objectsInWaitingArray.Length != 0)
            {
                    for (int k = objectsInWaitingArray.Length - 1; k >= 0; k--)
                    {
                        int id = objectsInWaitingArray[k];
                        // Written to the managed list, so the pause takes effect from the next
                        // run's copy.
                        canExecutes[id] = false;

                        if (typeModeJobs[id] == TypeModeJob.ExitFromScene)
                        {
                            MoveObjectJobs[id].ExitObjectFromJob();
                        }
                        else
                        {
                            StartCoroutine(ResetValueIsMovement(timeToRevertActions[id], MoveObjectJobs[id]));
                           
                            
                            // Return swaps the target, so the object travels back and forth
                            // between origin and destination, pausing timeToRevertActions seconds
                            // at each end.
                            if (typeModeJobs[id] == TypeModeJob.Return)
                            {
                                directionMoves[id] = directionMoves[id] == DirectionMove.Forward
                                    ? DirectionMove.Backward
                                    : DirectionMove.Forward;
                            }
                        }
                    }
            }

            // Every container was allocated with TempJob in this method and is released here,
            // after the job has completed.
            transformAccessArray.Dispose();
            canExecutesArray.Dispose();
            positionsOriginArray.Dispose();
            positionsToArray.Dispose();
            rotationArray.Dispose();
            directionMovesArray.Dispose();
            speedMovementsArray.Dispose();
            speedRotationsArray.Dispose();
            objectsInWaitingArray.Dispose();
        }

        /// <summary>
        /// Runs after the wait; the mover's index is read then, since ExitJob may renumber it
        /// meanwhile.
        /// </summary>
        IEnumerator ResetValueIsMovement(float timeToAction, MoveObjectJob mover)
        {
            // WaitForSeconds uses scaled time, so a timeScale of 0 keeps the object paused.
            yield return new WaitForSeconds(timeToAction);
            var index = mover.idObjectInJob;
            canExecutes[index] = true;
            if (typeModeJobs[index] == TypeModeJob.Restore)
            {
                // Restore teleports the object back to its origin; its direction stays Forward, so
                // it then heads for positionsToGo again.
                objetsTransforms[index].transform.position = positionsOrigin[index];
            }
        }
           
    }

    
    
    
    
}
