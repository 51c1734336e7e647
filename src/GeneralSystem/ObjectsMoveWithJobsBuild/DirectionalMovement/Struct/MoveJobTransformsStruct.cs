/*
 * Burst-compiled parallel transform job that moves each active object toward its origin or
 * destination according to its direction, reports arrivals and turns the object. It reads
 * per-index settings prepared by MoveObjectJobManage and writes only transforms and the arrival
 * list.
 */
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.Jobs;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement.Struct
{
    [BurstCompile]
 public struct MoveJobTransformsStruct : IJobParallelForTransform
    {
        [NativeDisableParallelForRestriction] public NativeArray<Vector3> PositionsFrom;
        [NativeDisableParallelForRestriction] public NativeArray<Vector3> PositionsGo;
        [NativeDisableParallelForRestriction] public NativeArray<Vector3> RotationsOrientation;
        [NativeDisableParallelForRestriction] public NativeArray<float> SpeedMovements;
        [NativeDisableParallelForRestriction] public NativeArray<float> SpeedRotations;
        [NativeDisableParallelForRestriction] public NativeArray<DirectionMove> DirectionMoves;
        [NativeDisableParallelForRestriction] public NativeArray<bool> CanExecutes;
        public NativeList<int>.ParallelWriter ObjectInWaiting;
        public float TimeGame;

        public void Execute(int index, TransformAccess transform)
        {
            // Paused objects are neither moved, turned nor reported.
            if (!CanExecutes[index])
            {
                return;
            }
            
            // Stays the zero vector if the direction is neither Forward nor Backward.
            Vector3 destinationPosition = new Vector3();
            
            if (DirectionMoves[index] == DirectionMove.Forward)
            {
                destinationPosition = PositionsGo[index];
            }
            else if (DirectionMoves[index] == DirectionMove.Backward)
            {
                destinationPosition = PositionsFrom[index];
            }

            if (SpeedMovements[index] > 0)
            {
                // Step per run: speed 5 with deltaTime 0.02 moves at most 0.1 units, and
                // MoveTowards never passes the target.
                float speed = SpeedMovements[index] * TimeGame;
                transform.position  = Vector3.MoveTowards(transform.position, destinationPosition, speed);
                


                // Reported on every run while within 0.2 units; the list has room for one entry
                // per object, and each index adds itself at most once per run.
                if (Vector3.Distance(transform.position, destinationPosition) < .2f)
                { 
                    ObjectInWaiting.AddNoResize(index);
                }
            }
            
            
            if (SpeedRotations[index] > 0 && RotationsOrientation[index] == Vector3.zero)
            {
                // Unity's Vector3 comparison is approximate, so LookRotation is skipped once the
                // object sits on its target.
                if (destinationPosition - transform.position != Vector3.zero)
                {
                    // Lerp clamps its factor to 0..1, so a factor of 1 or more snaps straight to
                    // facing the target.
                    transform.rotation = Quaternion.Lerp(transform.rotation, 
                        Quaternion.LookRotation(destinationPosition - transform.position),
                        (SpeedRotations[index] * TimeGame));
                }
            }
            else if(SpeedRotations[index] > 0 && RotationsOrientation[index] != Vector3.zero)
            {
                 // A non-zero orientation spins the object instead: (0, 90, 0) at speed 1 and
                 // deltaTime 0.02 turns it 1.8 degrees about world Y each run.
                 transform.rotation = Quaternion.Euler(RotationsOrientation[index] * TimeGame * SpeedRotations[index]) * transform.rotation;
            }
            
           
        }
       
    }

}
