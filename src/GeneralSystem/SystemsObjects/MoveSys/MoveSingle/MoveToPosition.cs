/*
 * Moves an object back and forth between two transforms on a timed coroutine instead of every
 * frame. OnEnable turns frameRateOptions into a wait in seconds and starts CustomUpdate. Each tick
 * records the time that actually elapsed and, depending on activationModeOption, steps the object
 * only while its renderer is visible, only while an activator is inside the trigger area, on every
 * tick, or, for ByMixerMode, never. Awake resolves the renderer or subscribes to the
 * ActivationMode events before the loop begins.
 */
using System;
using System.Collections;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.Configuration;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.MoveSys.MoveSingle
{
    public class MoveToPosition : MonoBehaviour
    {
        /// <summary>
        /// Units per second. At 2, with a 0.5 s tick, one step covers 1 unit.
        /// </summary>
        [SerializeField] [Range(0.01f, 20)] private float speedMovables;

        /// <summary>
        /// The two ends of the path. The first leg always heads to toTarget, because _movableAction
        /// starts false.
        /// </summary>
        [SerializeField] private Transform fromTarget;

        [SerializeField] private Transform toTarget;

        [SerializeField] private FrameRateOptions frameRateOptions;

        [Header("Visualization Mode")]
        [SerializeField]
        private ActivationModeOption activationModeOption;
        /// <summary>
        /// Read only in ByMeshRenderer mode. If left empty, Awake fills it from this object or a
        /// child MeshRenderer.
        /// </summary>
        [SerializeField] private Renderer rendererToEvaluate;
        /// <summary>
        /// Used only in ByTriggerArea mode, as the source of enter and exit events.
        /// </summary>
        [SerializeField] private ActivationMode _activationMode;
        
        /// <summary>
        /// Seconds between steps; FrameRateAdministration in OnEnable replaces the default of 1.
        /// </summary>
        private float _currentFrameRate = 1;
        
        /// <summary>
        /// Set and cleared by the ActivationMode events. It starts false, so trigger mode stays
        /// still until the first enter.
        /// </summary>
        private bool _isInTrigger;

        /// <summary>
        /// False while heading to toTarget, true while heading back to fromTarget.
        /// </summary>
        private bool _movableAction;

        /// <summary>Seconds between the last two ticks, the time one step covers.</summary>
        private float _tickTime;

        /// <summary>
        /// Unlike MoveAndReturnObjectSingle, this one always uses frameRateOptions with no global
        /// rate to fall back on.
        /// </summary>
        private void Awake()
        {
            switch (activationModeOption)
            {
                case ActivationModeOption.ByMeshRenderer:
                    if (activationModeOption == ActivationModeOption.ByMeshRenderer && rendererToEvaluate == null)
                    {
                        rendererToEvaluate = GetComponent<Renderer>();
                        // If neither search finds a renderer it stays null, and MoveActions then
                        // moves the object on every tick without a visibility check.
                        if (rendererToEvaluate == null)
                        {
                            rendererToEvaluate = gameObject.GetComponentInChildren<MeshRenderer>();
                        }
                    }
                    break;
                case ActivationModeOption.ByTriggerArea:
                    // An ActivationMode assigned in the inspector is used, else the one on this
                    // same GameObject.
                    if (_activationMode != null || TryGetComponent(out _activationMode))
                    {
                        _activationMode.OnEnterWithActivator += OnEnterWithActivator;
                        _activationMode.OnExitWithActivator += OnExitWithActivator;
                    }
                    else
                    {
                        // Without an ActivationMode, _isInTrigger never becomes true, so in this
                        // mode the object stays still.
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
            // Deactivating stops the coroutine, so the loop starts again on each enable.
            FrameRateAdministration();
            StartCoroutine(CustomUpdate());
        }

        private void OnDisable()
        {
            // The event subscriptions made in Awake stay in place, so _isInTrigger keeps tracking
            // the trigger while disabled and is current on re-enable.
            StopAllCoroutines();
        }

        /// <summary>
        /// The FrameRateTarget value becomes the WaitForSeconds delay in CustomUpdate, so it is
        /// read as seconds between steps.
        /// </summary>
        private void FrameRateAdministration()
        {
            switch (frameRateOptions)
            {
                case FrameRateOptions.UpdateFrameUnlimited:
                    _currentFrameRate = FrameRateTarget.UpdateFrameUnlimited;
                    break;
                case FrameRateOptions.UpdateFrame120FPS:
                    _currentFrameRate = FrameRateTarget.UpdateFaster120FPS;
                    break;
                case FrameRateOptions.UpdateFrameRate60:
                    _currentFrameRate = FrameRateTarget.UpdateFaster60FPS;
                    break;
                case FrameRateOptions.UpdateFrameRate30:
                    _currentFrameRate = FrameRateTarget.UpdateFaster30FPS;
                    break;
                case FrameRateOptions.UpdateFrameRate15:
                    _currentFrameRate = FrameRateTarget.UpdateFaster15FPS;
                    break;
                case FrameRateOptions.UpdateFrameRate7:
                    _currentFrameRate = FrameRateTarget.UpdateFaster7FPS;
                    break;
                case FrameRateOptions.UpdateFrameRate2:
                    _currentFrameRate = FrameRateTarget.UpdateFaster2FPS;
                    break;
                case FrameRateOptions.UpdateFrameRate1:
                    _currentFrameRate = FrameRateTarget.UpdateFaster1FPS;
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
        
        private IEnumerator CustomUpdate()
        {
            while (true)
            {
                // Measured with Time.time, the same scaled clock the wait uses. _tickTime is
                // therefore at least _currentFrameRate, and usually a little more because the
                // coroutine resumes on a frame.
                var tickStart = Time.time;
                yield return new WaitForSeconds(_currentFrameRate);
                _tickTime = Time.time - tickStart;
                switch (activationModeOption)
                {
                    case ActivationModeOption.ByMeshRenderer:
                        MoveActions();
                        break;
                    case ActivationModeOption.ByTriggerArea:
                        if (!_isInTrigger)
                        {
                            break;
                        }
                        ExecuteAction();
                        break;
                    case ActivationModeOption.ByMixerMode:
                        break;
                    case ActivationModeOption.Disable:
                       ExecuteAction();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
               
            }
        }
     
        private void MoveActions()
        {
            // The mode test always holds when called from CustomUpdate, which calls this only in
            // ByMeshRenderer mode.
            if (rendererToEvaluate != null && !rendererToEvaluate.isVisible &&  activationModeOption == ActivationModeOption.ByMeshRenderer) return;
            ExecuteAction();
        }
        /// <summary>
        /// One step of length speedMovables times the time since the last tick toward the current
        /// target; the direction changes as soon as that target is within 0.001.
        /// </summary>
        private void ExecuteAction()
        {
            var stepDistance = speedMovables * _tickTime;

            if (!_movableAction)
            {
                transform.position = Vector3.MoveTowards(transform.position,
                    toTarget.position,stepDistance);
                // MoveTowards lands exactly on the target once the remaining distance is within
                // one step, so the direction flips on the tick of arrival.
                if (Vector3.Distance(transform.position, toTarget.position) < 0.001f)
                {
                    _movableAction = true;
                }
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position,
                    fromTarget.position,stepDistance);
                if (Vector3.Distance(transform.position, fromTarget.position) < 0.001f)
                {
                    _movableAction = false;
                }
            }
        }
    }
    
}
