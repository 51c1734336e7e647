/*
 * Moves many objects along curves each frame with the job system. It keeps two independent sets of
 * parallel lists, and an object's slot index is the same in every list of its set. Normal curves
 * are sampled once in AddObject by CurveCalculationJob and then walked point by point by
 * MoveCurveJob. Bezier curves are evaluated by BezierCurveJob from start, control, target,
 * duration and elapsed time. Every Update copies the lists into TempJob native arrays, schedules
 * the job, completes it at once and disposes the arrays, so all movement finishes within the
 * frame.
 */
using System.Collections.Generic;
using System.Linq;
using RaldaLor.Scripts.UtilsBuild;
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.Jobs;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.CurveMovement
{
    public class CurvedMovementManager : MonoBehaviour
    {
        public static CurvedMovementManager Instance;

        /// <summary>
        /// Player transform, filled in Start. AddObject reads its position as the end of every
        /// Normal curve, so AddObject must not run before Start.
        /// </summary>
        [SerializeField] public Transform target;

        /// <summary>
        /// curveObjectsList, speedObjects, distanceToTarget, longCurve, positionList and
        /// currentCounter share one index per Normal slot.
        /// </summary>
        public List<Transform> curveObjectsList;

        public List<float> speedObjects;

        public List<float> distanceToTarget;

        private readonly List<int> longCurve = new List<int>();

        private readonly List<List<Vector3>> positionList = new List<List<Vector3>>();
        /// <summary>
        /// Index of the next sample each Normal object heads for; it equals the slot's longCurve
        /// once that slot is finished. The list is reassigned from the job's output every frame,
        /// which is why it is not readonly.
        /// </summary>
        private List<int> currentCounter = new List<int>();


        /// <summary>
        /// Bezier slot lists. AddBezierCurve appends to all seven together, and the count of
        /// canExecuteBezier gives the next id.
        /// </summary>
        [Header("============ Bezier Curves ============")]
        public List<Transform> objectsToMoveBezier;
        public List<Vector3> initialPosition;
        public List<Vector3> controlCurve;

        public List<Vector3> targetPoints;
        public List<float> duration;
        public List<float> timesElapsed;


        public List<bool> canExecuteBezier = new List<bool>();

        private void Awake()
        {
            Instance = this;
            SingletonChecker.CheckSingleton(ref Instance);
        }

        private void Start()
        {
            DelayStart();
        }

        private void DelayStart()
        {
            target = FactoryBuild.FactoryGeneric.Targets.ObjectTargetPlayerManager.Instance.playerTransform;
        }

        private void OnDisable()
        {
            CleanUp();
        }

        private void Update()
        {
            if (curveObjectsList.Count != 0)
            {
                ExecuteJob();
            }

            if (objectsToMoveBezier.Count != 0)
            {
                BezierLogic();
            }
        }

        private void BezierLogic()
        {
            // Jobs cannot read managed lists, so each frame copies them into native arrays that
            // live only until the job completes below.
            var startPositions = new NativeArray<Vector3>(initialPosition.ToArray(), Allocator.TempJob);
            var controlPoints = new NativeArray<Vector3>(controlCurve.ToArray(), Allocator.TempJob);
            var targetPositions = new NativeArray<Vector3>(targetPoints.ToArray(), Allocator.TempJob);
            var durations = new NativeArray<float>(duration.ToArray(), Allocator.TempJob);


            // Elapsed time advances on the main thread and only for armed slots. A stopped slot
            // keeps its time until ResetBezierCurve zeroes it.
            for (var i = 0; i < timesElapsed.Count; i++)
            {
                if (canExecuteBezier[i])
                {
                    timesElapsed[i] += Time.deltaTime;
                }
            }

            var timesElapsedN = new NativeArray<float>(timesElapsed.ToArray(), Allocator.TempJob);
            var canExecute = new NativeArray<bool>(canExecuteBezier.ToArray(), Allocator.TempJob);

            var bezierCurveJob = new Struct.BezierCurveJob
            {
                StartPositions = startPositions,
                ControlPoints = controlPoints,
                TargetPositions = targetPositions,
                Durations = durations,
                TimesElapsed = timesElapsedN,
                CanExecute = canExecute
            };

            // Transform order follows objectsToMoveBezier, so job index i reads the i-th entry of
            // every copied list. The value 16 is the desired job count.
            var transformAccessArray = new TransformAccessArray(objectsToMoveBezier.ToArray(), 16);

            var jobHandle = bezierCurveJob.Schedule(transformAccessArray, default);

            // Completing immediately makes it possible to dispose every array in the same frame.
            jobHandle.Complete();

            startPositions.Dispose();
            controlPoints.Dispose();
            targetPositions.Dispose();
            durations.Dispose();
            timesElapsedN.Dispose();
            transformAccessArray.Dispose();
            canExecute.Dispose();
        }

        /// <summary>
        /// Reuses an existing slot instead of adding a new one, starting from the object's current
        /// position.
        /// </summary>
        public void ResetBezierCurve(int id)
        {
            canExecuteBezier[id] = true;
            // The curve restarts from where the object is now, not from its first start.
            // controlCurve and duration are kept.
            initialPosition[id] = objectsToMoveBezier[id].position;
            timesElapsed[id] = 0.0f;
            targetPoints[id] = FactoryBuild.FactoryGeneric.Targets.ObjectTargetPlayerManager.Instance.playerTransform
                .position;
        }

        /// <summary>
        /// Samples the whole curve once, up front, against the target position at this moment, so
        /// later player movement does not bend the path. Returns the entry's index for StopObject.
        /// An object that already has an entry (a pooled one coming back) takes that entry again.
        /// </summary>
        public int AddObject(Transform curveObject, int curveLong, Vector3 offset, Vector3 positionInitial,
            float speed, float distanceTarget)
        {
            // Sized by curveLong: with a curveLong of 80, the job fills 80 points from
            // positionInitial to the target.
            var allPositions = new NativeArray<Vector3>(curveLong, Allocator.TempJob);

            var curveCalculation = new Struct.CurveCalculationJob
            {
                LongCurve = curveLong,
                PositionInitial = positionInitial,
                PositionTarget = target.position,
                Offset = offset,
                AllPositionsResult = allPositions,
            };

            var jobHandle = curveCalculation.Schedule();
            // Completed at once, so the samples are ready before they are copied to a managed list
            // and the native buffer is freed.
            jobHandle.Complete();
            var convertedList = allPositions.ToList();

            allPositions.Dispose();
            // Lookup is by transform, so a returning pooled object overwrites its old slot and
            // restarts at sample 0.
            var id = curveObjectsList.IndexOf(curveObject);
            if (id != -1)
            {
                speedObjects[id] = speed;
                distanceToTarget[id] = distanceTarget;
                positionList[id] = convertedList;
                currentCounter[id] = 0;
                longCurve[id] = curveLong;
                return id;
            }

            speedObjects.Add(speed);
            distanceToTarget.Add(distanceTarget);
            positionList.Add(convertedList);
            curveObjectsList.Add(curveObject);
            currentCounter.Add(0);
            // The sample count is stored, so movement stops once the last sample is reached.
            longCurve.Add(curveLong);
            return curveObjectsList.Count - 1;
        }

        /// <summary>
        /// Moves the entry's counter to its end, so the job no longer moves its object.
        /// </summary>
        public void StopObject(int id)
        {
            currentCounter[id] = longCurve[id];
        }

        public int AddBezierCurve(Transform curveObject, Vector3 controlCurveValue, Vector3 positionToGo,
            float durationCurve, Transform fromTarget)
        {
            // Every Bezier list grows by one so all seven stay aligned. A new slot starts armed
            // with zero elapsed time.
            canExecuteBezier.Add(true);
            controlCurve.Add(controlCurveValue);
            targetPoints.Add(positionToGo);
            duration.Add(durationCurve);
            timesElapsed.Add(0);
            // The curve starts at fromTarget's position, while curveObject is the transform the
            // job moves.
            initialPosition.Add(fromTarget.position);
            objectsToMoveBezier.Add(curveObject);

            return canExecuteBezier.Count - 1;
        }


        private void ExecuteJob()
        {
            var speed = new NativeArray<float>(speedObjects.ToArray(), Allocator.TempJob);
            var distance = new NativeArray<float>(distanceToTarget.ToArray(), Allocator.TempJob);
            var currentCounterArray = new NativeArray<int>(currentCounter.ToArray(), Allocator.TempJob);
            var allPositionsTransformTemp = new List<Vector3>();

            var longCurveArray = new NativeArray<int>(longCurve.ToArray(), Allocator.TempJob);

            // The job gets only each object's current target point. Min keeps a finished slot on
            // its last sample: with longCurve 80 and counter 80, it reads index 79.
            for (var i = 0; i < curveObjectsList.Count; i++)
            {
                allPositionsTransformTemp.Add(positionList[i][Mathf.Min(currentCounter[i], longCurve[i] - 1)]);
            }

            var allPositionsTransform = new NativeArray<Vector3>(allPositionsTransformTemp.ToArray(), Allocator.TempJob);

            var curveVariables = new Struct.MoveCurveJob
            {
                SpeedCurve = speed,
                DistanceToTarget = distance,
                AllPositionsTransform = allPositionsTransform,
                CurrentCounter = currentCounterArray,
                LongCurve = longCurveArray,
                TimeGame = Time.deltaTime
            };


            var transformAccessArray = new TransformAccessArray(curveObjectsList.ToArray(), 16);
            var jobHandle = curveVariables.Schedule(transformAccessArray, default);
            jobHandle.Complete();
            // Copies the advanced counters back, since the job changed only its native copy.
            currentCounter = currentCounterArray.ToList();


            allPositionsTransform.Dispose();
            speed.Dispose();
            distance.Dispose();
            currentCounterArray.Dispose();
            longCurveArray.Dispose();
            transformAccessArray.Dispose();
        }

        /// <summary>
        /// Clears only the Normal-curve lists; the Bezier lists keep their slots and ids.
        /// </summary>
        private void CleanUp()
        {
            curveObjectsList.Clear();
            speedObjects.Clear();
            distanceToTarget.Clear();
            currentCounter.Clear();
            longCurve.Clear();
            positionList.Clear();
        }
    }
}
