/*
 * Samples a cubic Bezier curve into a fixed number of points from PositionInitial to
 * PositionTarget. Both control points sit at PositionInitial + Offset, so the path bulges toward
 * the offset before bending to the target.
 */
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.CurveMovement.Struct
{
    [BurstCompile]
    public struct CurveCalculationJob : IJob
    {
        /// <summary>
        /// A float, so the division by LongCurve - 1 below is a float division.
        /// </summary>
        public float LongCurve;

        public Vector3 PositionInitial,
            PositionTarget,
            Offset;

        public NativeArray<Vector3> AllPositionsResult;

        public void Execute()
        {
            // Indices run 0 to LongCurve - 1, so t runs from 0 to 1 and the last sample is the target.
            for (var i = 0; i < LongCurve; i++)
            {
                var result = CubicCurve(PositionInitial,
                    PositionInitial + Offset,
                    PositionInitial + Offset,
                    PositionTarget,
                    i / (LongCurve - 1));

                AllPositionsResult[i] = result;
            }
        }

        /// <summary>
        /// Cubic Bezier expanded into powers of t: t = 0 gives start, and t = 1 gives end.
        /// </summary>
        private static Vector3 CubicCurve(Vector3 start, Vector3 control1, Vector3 control2, Vector3 end, float t)
        {
            return (-start + 3 * (control1 - control2) + end) * (t * t * t) + (3 * (start + control2) - 6 * control1) * (t * t) + 3 * (control1 - start) * t + start;
        }
    }
}
