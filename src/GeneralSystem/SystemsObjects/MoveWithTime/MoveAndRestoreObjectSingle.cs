/*
 * Moves this object toward toTarget at a fixed speed, jumps it back to fromTarget on arrival,
 * waits timeToRestore seconds, then repeats. Movement is driven by the CustomUpdate coroutine
 * started in OnEnable: each pass waits one tick period, measures the time that really passed and,
 * according to activationModeOption, calls ExecuteAction every tick, only while the renderer is
 * visible, only while inside the trigger area, or not at all. ExecuteAction and WaitToRestore
 * share the _arriveToPosition and _isWaiting flags, which turn each trip into move, arrive, jump,
 * wait.
 */
using System.Collections;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.Configuration;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.MoveWithTime
{
    public class MoveAndRestoreObjectSingle : MonoBehaviour
    {
        /*
         *
         * !This version isn't for optimization, this does move the object to target if the renderer is visible!!.
         */
        
        [SerializeField, Range(0.01f, 20)] private float speedMovables = 5f;
        /// <summary>
        /// Only the point the object jumps back to; the first trip starts from wherever the object
        /// is placed in the scene, not from here.
        /// </summary>
        [SerializeField] private Transform fromTarget;
        [SerializeField] private Transform toTarget;
        [SerializeField, Range(0.1f, 20)] private float timeToRestore = 1f;
        /// <summary>
        /// When false the tick period is the shared FrameRateByObjects value and frameRateOptions
        /// is ignored.
        /// </summary>
        [SerializeField, Tooltip("Local Framerate?")]bool localFrameRate = false;
        [SerializeField,Tooltip("FrameRateOptions")] FrameRateOptions frameRateOptions;
        [Header("Visualization Mode")]
        [SerializeField] private ActivationModeOption activationModeOption;
        /// <summary>
        /// In ByMeshRenderer mode the object moves only while this renderer is visible; with no
        /// renderer found it always moves.
        /// </summary>
        [SerializeField] private Renderer rendererToEvaluate;
        [SerializeField] private ActivationMode _activationMode;
        
        /// <summary>
        /// Set once the object is within 0.001 of toTarget; the next tick then does the jump, and
        /// only WaitToRestore clears it.
        /// </summary>
        private bool _arriveToPosition = false;
        private bool _isInTrigger = false;

        /// <summary>
        /// While true ExecuteAction does nothing, so the object stays at fromTarget for
        /// timeToRestore seconds.
        /// </summary>
        private bool _isWaiting = false;
        
        private Renderer _mRenderer;
        
        
        

        private void Awake()
        {
            switch (activationModeOption)
            {
                case ActivationModeOption.ByMeshRenderer:
                    if (activationModeOption == 0 && rendererToEvaluate == null)
                    {
                        // With no renderer assigned, the one on this object is taken first, then
                        // the first MeshRenderer found in the children.
                        rendererToEvaluate = GetComponent<Renderer>();
                        //For comproved the any renderer having is component
                        if (rendererToEvaluate == null)
                        {
                            rendererToEvaluate = gameObject.GetComponentInChildren<MeshRenderer>();
                        }
                    }
                    break;
                case ActivationModeOption.ByTriggerArea:
                    // An ActivationMode assigned in the inspector is used, else the one on this
                    // same object; without either trigger mode never becomes active.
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
                case ActivationModeOption.ByMixerMode or ActivationModeOption.Disable:
                    break;
                default:
                    // An enum value not handled here stops Awake with an exception.
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        void Start()
        {
            // ActionObstacleMovable reads this copy, so the renderer found in Awake is the one
            // that decides visibility.
            _mRenderer = rendererToEvaluate;
        }

        private void OnEnable()
        {
            FrameRateAdministration();
            // Deactivating stops the coroutines, a restore wait too, so the loop starts again here
            // and a cut wait is taken again.
            _isWaiting = false;
            StartCoroutine(CustomUpdate());
        }

        private void OnDisable()
        {
            StopAllCoroutines();
        }

        private void OnDestroy()
        {
            // Only trigger mode subscribed in Awake, so only it has handlers to remove; a missing
            // component logs an error.
            switch (activationModeOption)
            {
                case ActivationModeOption.ByTriggerArea:
                    if (_activationMode)
                    {
                        _activationMode.OnEnterWithActivator -= OnEnterWithActivator;
                        _activationMode.OnExitWithActivator -= OnExitWithActivator;
                    }
                    else
                    {
                        GameLog.LogError("Falta el componente de activation!!");
                    }
                    break;
                case ActivationModeOption.ByMeshRenderer or ActivationModeOption.ByMixerMode or ActivationModeOption.Disable:
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        
        
        void OnExitWithActivator()
        {
            _isInTrigger = false;
        }

        void OnEnterWithActivator()
        {
            _isInTrigger = true;
        }


        #region TimeAdministration

        void FrameRateAdministration()
        {
            // The choice is read on each enable, so a change to localFrameRate or frameRateOptions
            // takes effect after the object is disabled and enabled again.
            if (!localFrameRate)
            {
                _currentFrameRate = FrameRateByObjects.CurrentFrameRateByObjects;
                return;
            }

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
                _ => throw new System.ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Seconds handed to WaitForSeconds between ticks, a period rather than a rate; OnEnable
        /// sets it before the loop starts.
        /// </summary>
        private float _currentFrameRate = 1f;

        /// <summary>Seconds between the last two ticks, the time one step covers.</summary>
        private float _tickTime;

        IEnumerator CustomUpdate()
        {
            while (true)
            {
                var tickStart = Time.time;
                // The measured time is used rather than the requested period because the coroutine
                // resumes on a frame after the wait runs out; e.g. a 0.1 second wait at 30 frames
                // per second resumes after somewhere between 0.1 and about 0.133 seconds, and that
                // is the time the step covers.
                yield return new WaitForSeconds(_currentFrameRate);
                _tickTime = Time.time - tickStart;
       
                switch (activationModeOption)
                {
                    case ActivationModeOption.ByMeshRenderer:
                        ActionObstacleMovable();
                        break;
                    case ActivationModeOption.ByTriggerArea:
                        // Trigger mode acts only between the enter and exit events of the
                        // ActivationMode.
                        if (_isInTrigger)
                        {
                            ExecuteAction();
                        }
                        break;
                    case ActivationModeOption.ByMixerMode:
                        break;
                    case ActivationModeOption.Disable:
                        ExecuteAction();
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
            // ReSharper disable once IteratorNeverReturns
        }
        IEnumerator WaitToRestore()
        {
            // Waits timeToRestore seconds, then clears both flags so the next tick begins a new
            // trip from fromTarget.
            yield return new WaitForSeconds(timeToRestore);
            _isWaiting = false;
            _arriveToPosition = false;
        }
        #endregion
        

        void ActionObstacleMovable()
        {
            // A missing renderer lets the object move; an invisible one skips this tick entirely,
            // so no distance is made up once it becomes visible again.
            if(_mRenderer != null && !_mRenderer.isVisible) return;
            ExecuteAction();
        }
        
        void ExecuteAction()
        {
            if (_isWaiting) return;

            // Covers the time since the last tick, so every update rate moves at speedMovables per
            // second.
            var movementToMove = speedMovables * _tickTime;

            if (!_arriveToPosition)
            {

                // MoveTowards never passes the target, so the last step lands on it; e.g. speed 5
                // and a 0.1 second tick give 0.5 units per tick, so a 10 unit gap takes 20 ticks,
                // about 2 seconds.
                transform.position =
                    Vector3.MoveTowards(transform.position, toTarget.position, movementToMove);
            
            
                // A small tolerance rather than exact equality catches the landed position despite
                // float rounding.
                if (Vector3.Distance(transform.position, toTarget.position) < 0.001f)
                {
                    _arriveToPosition = true;
                }
            
            
            }
            
            else
            {
                // Arrival was flagged on an earlier tick, so the object rests on toTarget for one
                // tick period before jumping back; _isWaiting is set first so ticks during the
                // wait do nothing.
                _isWaiting = true;
                transform.position = fromTarget.position;
                StartCoroutine(WaitToRestore());
                
                
                
            }
        }
    }

    
}
