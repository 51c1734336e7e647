/*
 * Places each armed Bezier object on a quadratic Bezier curve from its start, through its control
 * point, to its target. Progress is elapsed time divided by duration, and each index matches the
 * transforms passed to Schedule.
 */
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.Jobs;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.CurveMovement.Struct
{
    [BurstCompile]
    public struct BezierCurveJob : IJobParallelForTransform
    {
        [ReadOnly] public NativeArray<Vector3> StartPositions;

        [ReadOnly] public NativeArray<Vector3> ControlPoints;

        [ReadOnly] public NativeArray<Vector3> TargetPositions;

        [ReadOnly] public NativeArray<float> Durations;

        [ReadOnly] public NativeArray<float> TimesElapsed;

        [ReadOnly] public NativeArray<bool> CanExecute;

        public void Execute(int index, TransformAccess transform)
        {
            if (!CanExecute[index])
            {
                return;
            }

            // Example: 1.5 s elapsed of 3 s gives t = 0.5, so the result is 0.25·p0 + 0.5·p1 +
            // 0.25·p2.
            var t = TimesElapsed[index] / Durations[index];
            // Past the duration the object snaps exactly to the target instead of overshooting.
            if (t >= 1f)
            {
                transform.position = TargetPositions[index];
                return;
            }
            
            var p0 = StartPositions[index];
            var p1 = ControlPoints[index];
            var p2 = TargetPositions[index];
            
            var result =
                Mathf.Pow(1 - t, 2f) * p0 +
                2 * (1 - t) * t * p1 +
                Mathf.Pow(t, 2) * p2;

            transform.position = result;
        }
    }
}
