/*
 * Walks each Normal object toward its current sample point at SpeedCurve units per second. Once
 * the object is within DistanceToTarget of that point, the slot's counter advances. The manager
 * supplies one point per object and reads CurrentCounter back after the job.
 */
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.Jobs;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.CurveMovement.Struct
{
    [BurstCompile]
    public struct MoveCurveJob : IJobParallelForTransform
    {
        public NativeArray<Vector3> AllPositionsTransform;

        public NativeArray<float> SpeedCurve, DistanceToTarget;

        
        public NativeArray<int> CurrentCounter;
        
        
        public NativeArray<int> LongCurve;

        [ReadOnly] public float TimeGame;

        public void Execute(int index, TransformAccess transform)
        {
            // Objects that have passed the last sample stay where they are.
            if (CurrentCounter[index] == LongCurve[index])
            {
                return;
            }
            
            // Example: a speed of 2 and a 0.016 s frame move the object at most 0.032 units this
            // frame.
            var valueSpeed = SpeedCurve[index] * TimeGame;

            transform.position =
                Vector3.MoveTowards(transform.position,
                    AllPositionsTransform[index], valueSpeed);

            // The counter moves at most one sample per frame, so the next point is picked up on
            // the next frame.
            if (Vector3.Distance(transform.position, AllPositionsTransform[index]) < DistanceToTarget[index])
            {
                CurrentCounter[index] += 1;
            }
        }
    }
}
