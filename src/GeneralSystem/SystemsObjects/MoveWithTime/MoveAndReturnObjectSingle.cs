/*
 * Shuttles an object between two transforms, pausing for timeToReturn seconds at each end before
 * heading back. OnEnable takes the tick interval from the shared FrameRateByObjects value or from
 * a local option, clears any pause and starts CustomUpdate. Each tick measures the elapsed time
 * and, depending on activationModeOption, steps the object when its renderer is visible, while an
 * activator is in the trigger area, on every tick, or never. ExecuteMovable flips direction on
 * arrival and starts WaitToReturn, which holds movement through _isWaiting. Awake subscribes to
 * the ActivationMode events and OnDestroy removes those subscriptions.
 */
using System;
using System.Collections;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.Configuration;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.MoveWithTime
{
    public class MoveAndReturnObjectSingle : MonoBehaviour
    {
        [SerializeField] private Transform fromTarget;

        [SerializeField] private Transform toTarget;

        /// <summary>
        /// Distance covered per step is speedMovables times the time since the last step, so at 5
        /// units per second and 0.016 s between steps one step moves about 0.08 units.
        /// </summary>
        [SerializeField] [Range(0.01f, 20)] private float speedMovables = 5;

        /// <summary>
        /// Pause length at each end. With 1 s here and a 0.5 s tick, movement resumes on the second
        /// or third tick after arrival, because the pause and the tick loop run as separate
        /// coroutines.
        /// </summary>
        [SerializeField] [Range(0.1f, 20)] private float timeToReturn = 1;

        /// <summary>
        /// When false, the tick interval comes from FrameRateByObjects and frameRateOptions is
        /// ignored.
        /// </summary>
        [SerializeField] [Tooltip("Local Framerate?")]
        private bool localFrameRate;

        [SerializeField] [Tooltip("FrameRateOptions")]
        private FrameRateOptions frameRateOptions;

        [Header("Visualization Mode")]
        [SerializeField]
        private ActivationModeOption activationModeOption;
        /// <summary>
        /// Read only in ByMeshRenderer mode. If none is assigned or found, visibility is not
        /// checked and the object moves on every tick.
        /// </summary>
        [SerializeField] private Renderer rendererToEvaluate;
        [SerializeField] private ActivationMode _activationMode;
        
        /// <summary>
        /// Seconds between ticks, passed to WaitForSeconds. OnEnable overwrites the default of 1.
        /// </summary>
        private float _currentFrameRate = 1;

        /// <summary>
        /// False while heading to toTarget, true while heading back. It starts false, so the first
        /// leg goes to toTarget.
        /// </summary>
        private bool _arriveToPosition;
        private bool _isInTrigger;
        /// <summary>
        /// True during an end-of-leg pause. ExecuteMovable does nothing while it is set.
        /// </summary>
        private bool _isWaiting;

        /// <summary>Seconds between the last two ticks, the time one step covers.</summary>
        private float _tickTime;

        /// <summary>
        /// Resolves the activation source before OnEnable starts the loop, so the first CustomUpdate
        /// tick already has a renderer or trigger subscription to read.
        /// </summary>
        private void Awake()
        {
            switch (activationModeOption)
            {
                case ActivationModeOption.ByMeshRenderer:
                    if (activationModeOption == ActivationModeOption.ByMeshRenderer && rendererToEvaluate == null)
                    {
                        rendererToEvaluate = GetComponent<Renderer>();
                        if (rendererToEvaluate == null)
                        {
                            rendererToEvaluate = gameObject.GetComponentInChildren<MeshRenderer>();
                        }
                    }
                    break;
                case ActivationModeOption.ByTriggerArea:
                    // An ActivationMode assigned in the inspector is used, else the one on this
                    // same GameObject; without either the object never moves in trigger mode.
                    if (_activationMode != null || TryGetComponent(out _activationMode))
                    {
                        _activationMode.OnEnterWithActivator += OnEnterWithActivator;
                        _activationMode.OnExitWithActivator += OnExitWithActivator;
                    }
                    else
                    {
                        GameLog.LogError("Falta el componente de activation!!");
                    }

                    break;
                case ActivationModeOption.ByMixerMode:
                    break;
                case ActivationModeOption.Disable:
                   
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        private void OnEnable()
        {
            FrameRateAdministration();
            // Deactivating stops the coroutines, a pause too, so the loop starts again here and
            // a cut pause ends.
            _isWaiting = false;
            StartCoroutine(CustomUpdate());
        }

        private void OnDisable()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// Unsubscribes so the ActivationMode no longer calls into this destroyed component. If no
        /// ActivationMode is present, this logs the same error as Awake.
        /// </summary>
        private void OnDestroy()
        {
            switch (activationModeOption)
            {
                case ActivationModeOption.ByMeshRenderer:
                    
                    break;
                case ActivationModeOption.ByTriggerArea:
                    if (_activationMode != null)
                    {
                        _activationMode.OnEnterWithActivator -= OnEnterWithActivator;
                        _activationMode.OnExitWithActivator -= OnExitWithActivator;
                    }
                    else
                    {
                        GameLog.LogError("Falta el componente de activation!!");
                    }
                    break;
                case ActivationModeOption.ByMixerMode:
                    break;
                case ActivationModeOption.Disable:
                    
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
       
        private void OnExitWithActivator()
        {
            _isInTrigger = false;
        }

        private void OnEnterWithActivator()
        {
            _isInTrigger = true;
        }

        private void FrameRateAdministration()
        {
            if (!localFrameRate)
            {
                // Read once per enable, so a change to the shared rate takes effect only after the
                // object is disabled and enabled again.
                _currentFrameRate = FrameRateByObjects.CurrentFrameRateByObjects;
            }
            else
            {
                _currentFrameRate = frameRateOptions switch
                {
                    FrameRateOptions.UpdateFrameUnlimited => FrameRateTarget.UpdateFrameUnlimited,
                    FrameRateOptions.UpdateFrame120FPS => FrameRateTarget.UpdateFaster120FPS,
                    FrameRateOptions.UpdateFrameRate60 => FrameRateTarget.UpdateFaster60FPS,
                    FrameRateOptions.UpdateFrameRate30 => FrameRateTarget.UpdateFaster30FPS,
                    FrameRateOptions.UpdateFrameRate15 => FrameRateTarget.UpdateFaster15FPS,
                    FrameRateOptions.UpdateFrameRate7 => FrameRateTarget.UpdateFaster7FPS,
                    FrameRateOptions.UpdateFrameRate2 => FrameRateTarget.UpdateFaster2FPS,
                    FrameRateOptions.UpdateFrameRate1 => FrameRateTarget.UpdateFaster1FPS,
                    _ => throw new ArgumentOutOfRangeException()
                };
            }
        }

        private IEnumerator CustomUpdate()
        {
            while (true)
            {
                var tickStart = Time.time;
                yield return new WaitForSeconds(_currentFrameRate);
                // Usually slightly longer than _currentFrameRate, because the coroutine resumes on
                // the first frame after the wait ends.
                _tickTime = Time.time - tickStart;
                switch (activationModeOption)
                {
                    case ActivationModeOption.ByMeshRenderer:
                        ActionObstacleMovable();
                        break;
                    case ActivationModeOption.ByTriggerArea:
                        if (!_isInTrigger)
                        {
                            break;
                        }
                        ExecuteMovable();
                        break;
                    case ActivationModeOption.ByMixerMode:
                        break;
                    case ActivationModeOption.Disable:
                        ExecuteMovable();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                
            }
        }

        /// <summary>
        /// Runs alongside CustomUpdate. Ticks that fall inside the pause are skipped rather than
        /// delayed, so no distance is made up afterwards.
        /// </summary>
        private IEnumerator WaitToReturn()
        {
            yield return new WaitForSeconds(timeToReturn);
            _isWaiting = false;
        }
        
        private void ActionObstacleMovable()
        {
            // The mode test always holds when called from CustomUpdate, which calls this only in
            // ByMeshRenderer mode.
            if (rendererToEvaluate != null && !rendererToEvaluate.isVisible &&  activationModeOption == ActivationModeOption.ByMeshRenderer) return;
            ExecuteMovable();
        }

        private void ExecuteMovable()
        {
            if (_isWaiting) return;
          
            // The time since the last tick, so steps spaced further apart cover more distance.
            var stepDistance =  speedMovables * _tickTime;
           
            if (!_arriveToPosition)
            {
                transform.position = Vector3.MoveTowards(transform.position,
                    toTarget.position,stepDistance);
                // MoveTowards lands exactly on the target when the remaining distance is within
                // one step. Example: with 0.05 units left and a 0.08 step, the object lands on
                // toTarget, the direction flips and the pause starts.
                if (Vector3.Distance(transform.position, toTarget.position) < 0.001f)
                {
                    _arriveToPosition = true;
                    _isWaiting = true;
                    StartCoroutine(WaitToReturn());
                }
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position,
                    fromTarget.position,stepDistance);
                // The same arrival test on the way back. Reaching fromTarget points the next leg
                // at toTarget again once the pause ends.
                if (Vector3.Distance(transform.position, fromTarget.position) < 0.001f)
                {
                    _arriveToPosition = false;
                    _isWaiting = true;
                    StartCoroutine(WaitToReturn());
                }
            }
        }
    }
}
