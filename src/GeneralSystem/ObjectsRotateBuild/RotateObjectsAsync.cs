/*
 * Rotates one transform or a group of transforms on a timed coroutine, doing the per-object work
 * in a Burst-compiled parallel transform job. Awake builds the transform array and three lists
 * (execute flag, speed, axis) that share one index per object, with speeds and axes fixed or
 * random, and sets up how rotation is gated. OnEnable turns the chosen frame-rate option into a
 * wait interval and starts CustomUpdate. After each wait, CustomUpdate measures the elapsed time
 * and, depending on the activation mode, calls ExecuteRotation. That call copies the lists into
 * temporary native arrays, runs the job to completion at once and disposes everything before
 * returning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.Configuration;
using RaldaLor.Scripts.UtilsBuild;
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Jobs;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsRotateBuild
{
    /// <summary>
    /// Execute runs once per transform in the TransformAccessArray, and its index selects the
    /// matching entry in each array, so all three arrays must be at least as long as the transform
    /// list.
    /// </summary>
    [BurstCompile]
    public struct RotateObjectsJob : IJobParallelForTransform
    {
        /// <summary>
        /// Seconds this step covers; multiplied by each object's speed to get the step angle.
        /// </summary>
        public float TimeGame;
        public NativeArray<bool> CanExecutes;
        public NativeArray<float> SpeedRotation;
        public NativeArray<Vector3> RotationDirection;

        public void Execute(int index, TransformAccess transform)
        {
            // A false flag skips that object for this step; Awake sets every flag to true.
            if(!CanExecutes[index]) return;

            // quaternion.Euler from Unity.Mathematics reads angles in radians: with speed 5,
            // TimeGame 0.5 and direction (0,1,0) the object turns 2.5 radians about its local Y
            // axis. Multiplying localRotation applies this turn on top of the current rotation.
            var speedExecute = SpeedRotation[index] * TimeGame;
            transform.localRotation *= quaternion.Euler(RotationDirection[index] * speedExecute);
        }
    }
    
    public class RotateObjectsAsync : MonoBehaviour
    {
        [Header("General Settings")]
        [SerializeField] private ModeRotate modeRotate;
        [SerializeField] private bool useRandomSpeedRotation;
        
        [ConditionalPropertyInverse("useRandomSpeedRotation")]
        [SerializeField] [Range(0.1f,1000f)] private float speedRotation = 5;
        
        [ConditionalProperty("useRandomSpeedRotation")]
        [SerializeField] [Range(0.1f, 1000)] private float minSpeedRotationRandom = 0.1f;
        [ConditionalProperty("useRandomSpeedRotation")]
        [SerializeField] [Range(0.1f, 1000)] private float maxSpeedRotationRandom = 10000;
        
        [ConditionalPropertyInverse("useDirectionRotationRandom")]
        [SerializeField] private Vector3 directionRotation;
        [SerializeField] private bool useDirectionRotationRandom;
        
        [ConditionalProperty("useDirectionRotationRandom")]
        [SerializeField] private Vector3 directionRotationRandomTo;
        [ConditionalProperty("useDirectionRotationRandom")]
        [SerializeField] private Vector3 directionRotationRandomFrom;

        [SerializeField] private bool getFromChildren;
        [ConditionalPropertyInverse("getFromChildren")]
        [SerializeField] private bool customTransform;
        [ConditionalProperty("customTransform")]
        [SerializeField] private Transform customTransformBody;
        [ConditionalProperty("customTransform")]
        [SerializeField] private bool useCustomTransformChild;
        
        [SerializeField] private FrameRateOptions frameRateOptions;
        
        [Header("Visualization Mode")]
        [SerializeField] private ActivationModeOption activationModeOption;
        [ConditionalHide("activationModeOption", 0)]
        [SerializeField] private Renderer rendererToEvaluate;
        [ConditionalHide("activationModeOption", 2)]
        [SerializeField] private ActivationMode activationMode;
        
        [Header("System Settings")]
        [SerializeField] [Range(2, 64)] [Tooltip("Set the numbers of cpu used to execute this rotations")] int quantityCpuUnits = 8;
        
        /// <summary>
        /// Seconds to wait between ticks, set by FrameRateAdministration from the FrameRateTarget
        /// value for the chosen option.
        /// </summary>
        private float _currentFrameRate = 1;
        
        /// <summary>
        /// Filled in Awake; each of the three lists below gets one entry per element here, in the
        /// same order, which is the index pairing RotateObjectsJob relies on.
        /// </summary>
        [HideInInspector]
        public Transform[] _objectsRotation;
        [HideInInspector]
        public List<bool> _canExecutes;
        [HideInInspector]
        public List<float> _speedObjectExecutes;
        [HideInInspector]
        public List<Vector3> _rotationPosition;

        /// <summary>
        /// Set and cleared by the activation component's enter and exit events; read only in
        /// ByTriggerArea mode.
        /// </summary>
        private bool _isInTrigger;

        /// <summary>Seconds between the last two ticks, the time one rotation step covers.</summary>
        private float _tickTime;

        private Coroutine _customUpdateRoutine;
        
        private void Awake()
        {
            // Runs first so the random speed range is corrected before any speed is drawn.
            Validate();

            switch (modeRotate)
            {
                // Single mode rotates only this GameObject's own transform.
                case ModeRotate.Single:
                    _objectsRotation = new Transform[1];
                    _objectsRotation[0] = gameObject.transform;
                    _canExecutes.Add(true);
                    break;
                case ModeRotate.Group:
                    
                    // Takes only direct children, not deeper descendants; without getFromChildren,
                    // whatever _objectsRotation already holds is used as it is.
                    if (getFromChildren)
                    {
                        _objectsRotation = new Transform[gameObject.transform.childCount];
                    
                        for (var i = 0; i < gameObject.transform.childCount; i++)
                        {
                            _objectsRotation[i] = gameObject.transform.GetChild(i);
                        }
                    }

                    for (var i = 0; i < _objectsRotation.Length; i++)
                    {
                        _canExecutes.Add(true);
                    }
                    
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Each object draws its own speed from the min-to-max range, or all objects share
            // speedRotation.
            if (useRandomSpeedRotation)
            {
                for (int i = 0; i < _objectsRotation.Length; i++)
                {
                    _speedObjectExecutes.Add(Helpers.RandomValuePositiveFloat(minSpeedRotationRandom, maxSpeedRotationRandom));
                }
            }
            else
            {
                for (var i = 0; i < _objectsRotation.Length; i++)
                {
                    _speedObjectExecutes.Add(speedRotation);
                }
            }
            
            // Each axis component is drawn separately between the matching components of
            // directionRotationRandomTo and directionRotationRandomFrom, so objects in a group get
            // different axes.
            if (useDirectionRotationRandom)
            {
                for (int i = 0; i < _objectsRotation.Length; i++)
                {
                    _rotationPosition.Add(new Vector3(Helpers.RandomValueFloat(directionRotationRandomTo.x, directionRotationRandomFrom.x), 
                        Helpers.RandomValueFloat(directionRotationRandomTo.y, directionRotationRandomFrom.y), 
                        Helpers.RandomValueFloat(directionRotationRandomTo.z, directionRotationRandomFrom.z)));
                }
            }
            else
            {
                for (int i = 0; i < _objectsRotation.Length; i++)
                {
                    _rotationPosition.Add(directionRotation);
                }
            }
            
            switch (activationModeOption)
            {
                case ActivationModeOption.ByMeshRenderer:
                    
                    // Prefers a Renderer on this object, then the first MeshRenderer found in its
                    // children; if neither exists, RotationActions rotates without a visibility
                    // check.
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
                    
                    // An activation component assigned in the inspector is used; otherwise the one
                    // on this same GameObject. With neither the flag stays false and nothing rotates.
                    if (activationMode != null || TryGetComponent(out activationMode))
                    {
                        activationMode.OnEnterWithActivator += OnEnterWithActivator;
                        activationMode.OnExitWithActivator += OnExitWithActivator;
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
            // Must run before the coroutine starts, because the first wait already uses
            // _currentFrameRate.
            FrameRateAdministration();
            _customUpdateRoutine = StartCoroutine(CustomUpdate());
        }

        private void OnDisable()
        {
            // Stopping the coroutine here means a later OnEnable starts one fresh routine rather
            // than a second copy.
            if (_customUpdateRoutine != null)
            {
                StopCoroutine(_customUpdateRoutine);
                _customUpdateRoutine = null;
            }
        }

        private void OnDestroy()
        {
            // Only trigger mode subscribed in Awake, so only that mode has handlers to remove.
            switch (activationModeOption)
            {
                case ActivationModeOption.ByTriggerArea:
                    if (activationMode != null)
                    {
                        activationMode.OnEnterWithActivator -= OnEnterWithActivator;
                        activationMode.OnExitWithActivator -= OnExitWithActivator;
                    }
                    else
                    {
                        GameLog.LogError("Falta el componente de activation!!");
                    }
                    break;
                case ActivationModeOption.ByMeshRenderer:
                    break;
                case ActivationModeOption.ByMixerMode:
                    break;
                case ActivationModeOption.Disable:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        }

        private void Validate()
        {
            // Example: with min 20 and max 10 the minimum becomes 0.1, giving a range of 0.1 to
            // 10; the maximum is never changed.
            if (useRandomSpeedRotation && minSpeedRotationRandom >= maxSpeedRotationRandom)
            {
                minSpeedRotationRandom = 0.1f;
                GameLog.LogWarning("There are bad settings, please check. The minimal number is higher max.", gameObject);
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
            // The chosen option selects which FrameRateTarget value becomes the wait between
            // ticks; an unknown option throws.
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
        
        private IEnumerator CustomUpdate()
        {
            while (true)
            {
                // WaitForSeconds resumes on the first frame at or after the interval, so the
                // measured time can be longer than _currentFrameRate.
                var tickStart = Time.time;
                yield return new WaitForSeconds(_currentFrameRate);
                _tickTime = Time.time - tickStart;

                switch (activationModeOption)
                {
                    case ActivationModeOption.ByMeshRenderer:
                        RotationActions();
                        break;
                    case ActivationModeOption.ByTriggerArea:
                        // continue goes to the next pass of the while loop, so ticks outside the
                        // trigger area are timed but turn nothing, and time spent outside is not
                        // made up later.
                        if (!_isInTrigger) continue;
                        
                        ExecuteRotation();
                        break;
                    // ByMixerMode does nothing on any tick, so its objects are not rotated by this
                    // component.
                    case ActivationModeOption.ByMixerMode:
                        break;
                    // Disable switches the gating off: every tick rotates.
                    case ActivationModeOption.Disable:
                        ExecuteRotation();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        
        private void RotationActions()
        {
            // isVisible is true when any camera renders it, including the scene view; with no
            // renderer found there is nothing to wait for, and it rotates.
            if (rendererToEvaluate != null && !rendererToEvaluate.isVisible && activationModeOption == ActivationModeOption.ByMeshRenderer) return;

            ExecuteRotation();
        }
        
        private void ExecuteRotation()
        {
            // With no transforms, nothing is allocated or scheduled.
            if(_objectsRotation.Length == 0) return;
            
            // The lists are copied into TempJob native arrays on every tick, so changes to the
            // lists take effect from the next tick.
            var canExecutesArray = new NativeArray<bool>(_canExecutes.ToArray(), Allocator.TempJob);
            var speedRotationArray = new NativeArray<float>(_speedObjectExecutes.ToArray(), Allocator.TempJob);
            var rotationDirectionArray = new NativeArray<Vector3>(_rotationPosition.ToArray(), Allocator.TempJob);

            var rotJob = new RotateObjectsJob()
            {
                // The time since the last tick, so every tick rate turns at the same speed.
                TimeGame = _tickTime,
                SpeedRotation = speedRotationArray,
                RotationDirection = rotationDirectionArray,
                CanExecutes = canExecutesArray
            };
            
            // quantityCpuUnits is passed as the desired job count used to split the transforms
            // into batches.
            var objectsInJob = new TransformAccessArray(_objectsRotation,quantityCpuUnits);
            
            var jobHandle = rotJob.Schedule(objectsInJob);
            // Complete blocks until the job finishes, so the native arrays can be disposed right
            // away in this same call, well within the lifetime TempJob memory allows.
            jobHandle.Complete();
            
            canExecutesArray.Dispose();
            speedRotationArray.Dispose();
            rotationDirectionArray.Dispose();
            
            objectsInJob.Dispose();
        }
        
        
    }
}
