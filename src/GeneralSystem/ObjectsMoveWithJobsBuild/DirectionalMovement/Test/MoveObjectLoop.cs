/*
 * Test mover that registers its entity with MovementObjectJobs, aimed at the first path point.
 * Cycle mode first fills positionToRow from the children of PathPoints; Unique mode uses the list
 * as set in the Inspector and starts a repeating CustomUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement.Test
{
    public class MoveObjectLoop : MonoBehaviour
    {
        public TypeMoveObject TypeMoveObject;
        public MovementObjectJobs MovementObjectJobs;
        public MeshRenderer MeshRenderer;
        public Transform entityToMove;
        public GameObject PathPoints;
        public float speed;
        public float speedRotation;
         public List<Transform> positionToRow;
        /// <summary>
        /// Index of the current target in positionToRow; MovementObjectJobs advances it and, in
        /// Cycle mode, wraps it to 0.
        /// </summary>
        public int currentPositionInRow;
        /// <summary>
        /// Set by MovementObjectJobs when a Unique object arrives and is removed from its lists.
        /// </summary>
        public bool arriveToPosition;
        public int idJob;
        public float MaxDistance = .1f;
        
        void Start()
        {
            if (TypeMoveObject == TypeMoveObject.Cycle)
            {
                for (int i = 0; i < PathPoints.gameObject.transform.childCount; i++)
                {
                    positionToRow.Add(PathPoints.gameObject.transform.GetChild(i));
                }
                SetNextPosition();
            }

            if (TypeMoveObject== TypeMoveObject.Unique)
            {
              SetNextPosition();
              // First call after 0.5 seconds, then every 0.5 seconds.
              InvokeRepeating(nameof(CustomUpdate),0.5f,0.5f);
            }
        }

        void CustomUpdate()
        {
            if (TypeMoveObject == TypeMoveObject.Unique)
            {
               if(arriveToPosition) return;
            }
        }

        void SetNextPosition()
        {
            // positionToRow must hold at least one entry here; the index returned by AddToJob is
            // kept in idJob.
            idJob = MovementObjectJobs.AddToJob(this,entityToMove, speed, speedRotation,MaxDistance, positionToRow[0].position);
        }
    }

    public enum TypeMoveObject
    {
        Cycle,
        Unique
    }
}
