using System;
using Unity.Burst;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Jobs;

namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.ObjectsRotateBuild.Struct
{
    
    /// <summary>
    /// One Execute call per transform index; every array is indexed by that same index.
    /// </summary>
    [BurstCompile]
    public struct RotateObjectsJob : IJobParallelForTransform
    {
        //This is the native data types from values from RotateObjectsManage class
        
        
        public float TimeGame;
        
        /// <summary>
        /// Each call reads and writes only its own index, which is why the parallel restriction can
        /// be lifted without overlap between calls.
        /// </summary>
        [NativeDisableParallelForRestriction] public NativeArray<bool> CanExecutes;
        /// <summary>
        /// Rotation directions array
        /// This Data is declared inside RotateObjectsManage class
        /// </summary>
        [NativeDisableParallelForRestriction] public NativeArray<Vector3> RotationDirection;
        /// <summary>
        /// Rotation types object to use
        /// This Data is declared inside RotateObjectsManage class
        /// </summary>
        [NativeDisableParallelForRestriction] public NativeArray<RotateType> TypeRotationObject;
        
        /// <summary>
        /// Speed rotation data for each object
        /// This Data is declared inside RotateObjectsManage class
        /// </summary>
        [NativeDisableParallelForRestriction] public NativeArray<float> SpeedRotation;

        /// <summary>
        /// Current rotation for each object
        /// This Data is declared inside RotateObjectsManage class
        /// </summary>
        [NativeDisableParallelForRestriction] public NativeArray<Vector3> CurrentRotation;
       
       

        /// <summary>
        /// This execute function, works with any rotation object that is specified for the manager for rotation this class RotateObjectsManage
        /// </summary>
        /// <param name="index">The index data of rotation object</param>
        /// <param name="transform">The transform access of the rotation object</param>
        public void Execute(int index, TransformAccess transform)
        {
            // Stopped objects are left untouched and their angle is not advanced.
            if(!CanExecutes[index]) return;
            
            /*this addition are from rotation direction, speed rotation and current rotation in vector 3
             * and its multiplication by a time Game.
             */
            
            CurrentRotation[index] += RotationDirection[index] * (SpeedRotation[index] * TimeGame);
            /*
             * Because the job only can execute with native contains, not accept any engine class
             * for that reason, use this quaternion for set the rotation in quaternion type
             */
            Quaternion rot = Quaternion.Euler(CurrentRotation[index]);
            
            // The target rotation is the accumulated angle; Slerp moves toward it with a factor of
            // the tick time times speed times 100, e.g. 0.016 times 5 times 100 = 8, which Unity
            // clamps to 1, so the rotation usually snaps straight to the target.
            switch (TypeRotationObject[index])
            {

                case RotateType.Local:
                    transform.localRotation = Quaternion.Slerp(transform.localRotation, rot, TimeGame * SpeedRotation[index] * 100);
                  
                    break;
                case RotateType.Global:
                  
                    transform.rotation = Quaternion.Slerp(transform.rotation, rot, TimeGame* SpeedRotation[index] * 100);
                  
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                
            }
            
            
        }
    }
}
