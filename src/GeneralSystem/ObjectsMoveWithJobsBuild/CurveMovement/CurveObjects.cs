/*
 * Drives one object along a curve toward the player by registering it with CurvedMovementManager,
 * and returns it to its pool on arrival. Active picks the mode. Normal registers a pre-sampled
 * curve one frame later and walks it using speed and DistanceToTarget. Bezier registers or re-arms
 * a timed quadratic curve lasting timeToArrived seconds. Update compares the object with the
 * position captured at activation; within one unit it releases the object and stops its slot in
 * the manager. idJob is the slot index shared with the manager's lists.
 */
using System;
using System.Collections;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric.Targets;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.CurveMovement
{
    public class CurveObjects : MonoBehaviour
    {
        [Header("General Actions")] [SerializeField]
        private bool autoStart = true;

        [SerializeField] private Vector3 offset = new Vector3(0, 0, 0);

        public int longCurve = 100;


        [ConditionalHide("typeCurve", 0)] public float speed = 2f;

        [ConditionalHide("typeCurve", 0)] public float DistanceToTarget = 0.2f;

        [ConditionalHide("typeCurve", 1)] public float timeToArrived = 3f;

        public TypeCurve typeCurve;

        /// <summary>
        /// -1 means no slot has been taken yet. A Bezier slot is reused by every reactivation; a
        /// Normal curve takes its own entry again, sampled anew.
        /// </summary>
        public int idJob = -1;
        /// <summary>
        /// Target position captured in Active. Arrival is measured against this value, not against
        /// where the player is now.
        /// </summary>
        private Vector3 _finalPosition;

        private RecycleObject _recycleObject;

        /// <summary>
        /// True from Active until arrival. It gates the check in Update so the release happens once
        /// per activation.
        /// </summary>
        private bool canValidate;

        private Transform _fromTarget;

        private void Awake()
        {
            if (_fromTarget == null)
            {
                // _fromTarget is only ever set here, so it is this object's own transform.
                // AddBezierCurve reads its position as the curve's start.
                _fromTarget = transform;
            }
        }

        private void Start()
        {
            if (transform.TryGetComponent(out RecycleObject recycleObject))
            {
                _recycleObject = recycleObject;
            }
        }

        private void OnEnable()
        {
            if (autoStart)
            {
                Active();
            }
        }

        private void Update()
        {
            if (!canValidate)
            {
                return;
            }

            // There is one unit of slack: an object 0.8 units from the stored target counts as
            // arrived even if its curve has not finished.
            if (Vector3.Distance(_finalPosition, transform.position) < 1f)
            {
                _recycleObject.ReleaseObject();
                canValidate = false;
                if (typeCurve == TypeCurve.Bezier)
                {
                    // Stops the slot's clock so BezierCurveJob leaves the object in place until
                    // ResetBezierCurve re-arms it.
                    CurvedMovementManager.Instance.canExecuteBezier[idJob] = false;
                }
                else if (idJob != -1)
                {
                    // On a first activation idJob stays -1 until AddThisToJob runs a frame later,
                    // so there is no slot to stop yet.
                    CurvedMovementManager.Instance.StopObject(idJob);
                }
            }
        }

        public void Active()
        {
            //Este ecode quiere decir que todavia esta siendo usado
            canValidate = true;

            switch (typeCurve)
            {
                case TypeCurve.Normal:
                    canValidate = true;
                    _finalPosition =
                        CurvedMovementManager.Instance
                            .target.position;
                    StartCoroutine(AddThisToJob());
                    break;
                case TypeCurve.Bezier:

                    _finalPosition = ObjectTargetPlayerManager.Instance.playerTransform.position;
                    if (idJob == -1)
                    {
                        idJob = CurvedMovementManager.Instance.AddBezierCurve(
                            transform, offset,
                            ObjectTargetPlayerManager.Instance.playerTransform.position, timeToArrived, _fromTarget);
                    }
                    else
                    {
                        CurvedMovementManager.Instance.ResetBezierCurve(idJob);
                    }

                    break;
                // Any other TypeCurve value is rejected.
                default: throw new ArgumentOutOfRangeException();
            }
        }


        private IEnumerator AddThisToJob()
        {
            // Waits one frame so the start position is read after the activation frame rather than
            // inside OnEnable.
            yield return null;
            // Curve resolution grows with the offset length; for example an offset of magnitude
            // 2.5 gives 80 samples. An offset too short for two samples takes the inspector's
            // longCurve.
            var samples = (int)(offset.magnitude * 32);
            // The fallback starts below a magnitude of 0.0625. For example, 0.05 × 32 = 1.6, which
            // truncates to 1 sample.
            idJob = CurvedMovementManager.Instance.AddObject(transform,
                samples < 2 ? longCurve : samples, offset, transform.position, speed,
                DistanceToTarget);
        }
    }
}
