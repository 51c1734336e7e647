/*
 * Rotates a set of transforms on a timed coroutine by copying per-object data into native arrays
 * and running RotateObjectsJob over them in parallel. The data lives in parallel lists indexed
 * alike: transform, speed, direction, rotation type, execute flag and accumulated euler angle,
 * plus the RotateObject behind each entry added at runtime. In general mode Awake fills the lists
 * from one shared setting, for the children or a manual list; in individual mode AddRotationJob
 * appends entries and RemoveRotateObject removes or disables them. Each tick ExecuteRotation
 * builds the arrays, waits for the job to finish and writes the new angles back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.Configuration;
using RaldaLor.Scripts.GeneralSystem.SystemsObjects.ObjectsRotateBuild.Struct;
using RaldaLor.Scripts.UtilsBuild;
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using UnityEngine;
using UnityEngine.Jobs;

namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.ObjectsRotateBuild
{
    public class RotateObjectsManage : MonoBehaviour
    {
        
        /// <summary>
        /// Assigned in Awake only when setThisInstance is set; a second such manager logs an error
        /// and leaves the first in place.
        /// </summary>
        public static RotateObjectsManage Instance { get; set; }
        public bool setThisInstance = false;

        /// <summary>
        /// Important Settings
        /// </summary>
        [Header("Important Setting")]
        [Tooltip("The general rotation, each of object have the same settings for its rotation")]
        public bool generalRotation = false;
        [Tooltip("The individual rotation, each of object have own settings for its rotation")]
        public bool individualRotation = false;
        [Tooltip("Get transform from children directly object"), ConditionalProperty("generalRotation")] 
        public bool setTransformsManual = false;
        [SerializeField, ConditionalProperty("generalRotation"), Range(0.1f,1000)] private float speedRotation = 5f;
        [SerializeField, ConditionalProperty("generalRotation")] private ModeRotate modeRotate;
        [SerializeField, ConditionalProperty("generalRotation")] private RotateType rotateType;
        /// <summary>
        /// With this set one speed is drawn between minRandomSpeed and maxRandomSpeed in Awake and
        /// shared by every object, not drawn per object.
        /// </summary>
        [SerializeField, ConditionalProperty("generalRotation")] private bool useRandomSpeed;
        [SerializeField, ConditionalProperty("generalRotation"),Range(0.1f, 100)] private float minRandomSpeed;
        [SerializeField, ConditionalProperty("generalRotation"), Range(0.1f, 100)] private float maxRandomSpeed;
        [SerializeField, ConditionalProperty("generalRotation")] private Vector3 directionRotation;
        [SerializeField] private FrameRateOptions frameRateOptions;
        /// <summary>
        /// END Important Settings
        /// </summary>

        [Header("Visualization Mode")]
        [SerializeField] private ActivationModeOption activationModeOption;
        [SerializeField, ConditionalHide("activationModeOption", 0)] private Renderer rendererToEvaluate;
        [SerializeField, ConditionalHide("activationModeOption", 1)] private ActivationMode _activationMode;

        /// <summary>
        /// Component list
        /// </summary>
        [Header("Components Objects")]
        [SerializeField, ConditionalProperty("setTransformsManual")] List<Transform> _objectsForRotation;
        /// <summary>
        /// The speeds rotation for each objects, this is a list
        /// </summary>
        public List<float> _speedRotations;

        /// <summary>
        /// If the object can execute is job action
        /// </summary>
        public List<bool> _canExecutes;
        
        /// <summary>
        /// The directions for each objects at same index id
        /// </summary>
        public List<Vector3> _directionsToRotate;
        
        /// <summary>
        /// The types rotations for each objects
        /// </summary>
        public List<RotateType> _rotatesTypes;

        /// <summary>
        /// The current rotations for each objects in euler angles
        /// </summary>
        public List<Vector3> _currentsRotation;

        /// <summary>
        /// Passed as the desired job count when the TransformAccessArray is built each tick.
        /// </summary>
        [Header("System Settings"), Range(2,64), Tooltip("Set the numbers of cpu used to execute this rotations")]
        [SerializeField] int quantityCpuUnits = 8;
        /// <summary>
        /// When false RemoveRotateObject only switches an entry off, so indices of the other
        /// entries never shift.
        /// </summary>
        public bool canCleanSystem = true;
        
        
        
        /// <summary>
        /// Seconds waited between ticks, set from frameRateOptions on each enable.
        /// </summary>
        private float _currentFrameRate = 1f;

        /// <summary>
        /// Filled only by AddRotationJob; RemoveRotateObject expects it to line up index for index
        /// with _objectsForRotation.
        /// </summary>
        public List<RotateObject> _rotateObjects;
        /// <summary>
        /// Chosen once in Awake and copied into every general-mode entry.
        /// </summary>
        float _currentSpeed;
        
        //Private variables for the execution of actions
        private bool _isInTrigger;
        /// <summary>Seconds between the last two ticks, the time one rotation step covers.</summary>
        private float _tickTime;
        /// <summary>
        /// Kept so OnDisable stops only the tick loop.
        /// </summary>
        private Coroutine _customUpdateRoutine;
        
        
        
        private void Awake()
        {
            if (setThisInstance)
            {
                if (Instance == null)
                    Instance = this;
                else
                    GameLog.LogError("The are other instance for Rotation Manage, check", gameObject);
            }

            // Runs before the random speed is drawn so a reversed range is reset first.
            Validation();
            
            if (generalRotation)
            {
                    _currentSpeed = useRandomSpeed ? Helpers.RandomValuePositiveFloat(minRandomSpeed, maxRandomSpeed) : speedRotation;
                
                switch (modeRotate)
                {
                    case ModeRotate.Single:
                        _canExecutes.Add(true);
                        //Add speed into list
                        _speedRotations.Add(_currentSpeed);
                        //Add direction into list
                        _directionsToRotate.Add(directionRotation);
                        //Add rotation type into list
                        _rotatesTypes.Add(rotateType);
                        //Add rotation vector
                        _currentsRotation.Add(new Vector3(0,0,0));
                        break;
                    case ModeRotate.Group:

                        // Unless the list was set by hand, every direct child is appended,
                        // grandchildren excluded; e.g. three children give three entries.
                        if (!setTransformsManual)
                        {
                            for (int i = 0; i < gameObject.transform.childCount; i++)
                            {
                                _objectsForRotation.Add(gameObject.transform.GetChild(i));
                            }
                        }
                        // Gives each listed transform, manual or found, one entry in every data
                        // list, keeping the lists the same length.
                        CustomAdd();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Both modes read the activation option, so individual rotation also follows the
            // trigger area.
            switch (activationModeOption)
            {
                case ActivationModeOption.ByMixerMode:
                    
                    break;
                case ActivationModeOption.Disable:
                    break;
                case ActivationModeOption.ByMeshRenderer:
                    if (activationModeOption == 0 && rendererToEvaluate == null)
                    {
                        rendererToEvaluate = GetComponent<Renderer>();
                        //For comproved the any renderer having is component
                        if (rendererToEvaluate == null)
                        {
                            rendererToEvaluate = gameObject.GetComponentInChildren<MeshRenderer>();
                        }
                    }
                    break;
                case ActivationModeOption.ByTriggerArea:
                    // An ActivationMode assigned in the inspector is used; otherwise the one on
                    // this same object. With neither it is left unsubscribed.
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
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void OnEnable()
        {
            
            FrameRateAdministration();
            // The handle is stored so OnDisable can stop this loop; re-enabling starts a fresh
            // loop with the frame rate read again.
            _customUpdateRoutine = StartCoroutine(CustomUpdate());
        }

        private void OnDisable()
        {

            if (_customUpdateRoutine != null)
            {
                StopCoroutine(_customUpdateRoutine);
                _customUpdateRoutine = null;
            }

        }

        private void OnDestroy()
        {
            switch (activationModeOption)
            {
                case ActivationModeOption.ByTriggerArea:
                    // Unsubscribes only in trigger mode, the one mode that subscribed in Awake; a
                    // missing component logs an error.
                    if (_activationMode)
                    {
                        _activationMode.OnEnterWithActivator -= OnEnterWithActivator;
                        _activationMode.OnExitWithActivator -= OnExitWithActivator;
                    }
                    else
                    {
                        GameLog.LogError("There arent any component for active");
                    }
                    break;
                case ActivationModeOption.ByMeshRenderer or ActivationModeOption.ByMixerMode or ActivationModeOption.Disable:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        void CustomAdd()
        {

            // Appends one set of data per transform already listed, all with the same speed,
            // direction and type, and a zero starting angle.
            for (int i = 0; i < _objectsForRotation.Count; i++)
            {
                //Add initial data into array
                _canExecutes.Add(true);
                _speedRotations.Add(_currentSpeed);
                _directionsToRotate.Add(directionRotation);
                _rotatesTypes.Add(rotateType);
                _currentsRotation.Add(new Vector3(0,0,0));
            }
        }
        void Validation()
        {
            // Only a reversed random range is caught; it is reset to 0 to 100 and an error is
            // logged.
            if (useRandomSpeed)
            {
                if (minRandomSpeed > maxRandomSpeed)
                {
                    Debug.LogError("The speed min and max is incorrect, please check", gameObject);
                    minRandomSpeed = 0;
                    maxRandomSpeed = 100;
                }
            }
        }
        
       public int AddRotationJob(Transform transformObject, float speedRotate, Vector3 directionRotate, RotateType rotateTypeObject, RotateObject rotateObject)
        {
            // Entries are added one by one only in individual mode; a general manager refuses and
            // returns -10.
            if (generalRotation)
            {
                GameLog.LogError("This Rotation Manage is set for General Rotation, please check", gameObject);
                return -10;
            }

            // Each list gets one value at the same index; the accumulated angle starts at the
            // transform's current euler angles so the first tick turns on from its present pose
            // rather than from zero.
            _objectsForRotation.Add(transformObject);
            _speedRotations.Add(speedRotate);
            _directionsToRotate.Add(directionRotate);
            _rotatesTypes.Add(rotateTypeObject);
            _canExecutes.Add(true);
            // The starting rotation, as euler angles.
            _currentsRotation.Add(
                transformObject.rotation.eulerAngles);
            // The RotateObject is kept at the same index as its transform so RemoveRotateObject
            // can renumber it.
            _rotateObjects.Add(rotateObject);
            rotateObject.isInJob = true;
            // Returns the count after adding, one more than the entry's index; e.g. the first
            // entry returns 1 and sits at index 0.
            return _objectsForRotation.Count;

        }


        void OnExitWithActivator()
        {
            _isInTrigger = false;
        }

        void OnEnterWithActivator()
        {
            _isInTrigger = true;
        }
        
        
        #region Time Administration
        
        void FrameRateAdministration()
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
        
        IEnumerator CustomUpdate()
        {
            while (true)
            {
                var tickStart = Time.time;
                // Elapsed time is measured because resuming waits for a frame; the job scales each
                // step by it.
                yield return new WaitForSeconds(_currentFrameRate);
                _tickTime = Time.time - tickStart;
       
                switch (activationModeOption)
                {
                    case ActivationModeOption.ByMeshRenderer:
                        RotationActions();
                        break;
                    case ActivationModeOption.ByTriggerArea:
                        // Trigger mode rotates only between the enter and exit events.
                        if (_isInTrigger)
                        {
                            ExecuteRotation();
                        }
                        break;
                    case ActivationModeOption.ByMixerMode:
                        break;
                    // Disable mode rotates on every tick with no condition.
                    case ActivationModeOption.Disable:
                        ExecuteRotation();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            // ReSharper disable once IteratorNeverReturns
        }

        #endregion


        #region Rotation

        void RotationActions()
        {
            // Skips the job, and its allocations, when no transform is registered.
            if (_objectsForRotation.Count == 0) return;

            ExecuteRotation();
        }

        void ExecuteRotation()
        {
            
            // Each list is copied into a TempJob native array every tick; the job reads them by
            // the transform's index, so all lists must match _objectsForRotation in length.
            NativeArray<bool> nCanExecutes = new NativeArray<bool>(_canExecutes.ToArray(), Allocator.TempJob); 
            //All speeds add into native array
            NativeArray<float> nSpeedRotation = new NativeArray<float>(_speedRotations.ToArray(), Allocator.TempJob);
            //All type rotations add info into native array
            NativeArray<RotateType> nRotateTypes = new NativeArray<RotateType>(_rotatesTypes.ToArray(), Allocator.TempJob);
            //All directions rotations add into native array
            NativeArray<Vector3> nRotationDirection = new NativeArray<Vector3>(_directionsToRotate.ToArray(), Allocator.TempJob);
            //All current rotations add into native array
            NativeArray<Vector3> nCurrents = new NativeArray<Vector3>(_currentsRotation.ToArray(), Allocator.TempJob);
            
            // The job adds direction times speed times TimeGame to the stored angle; e.g.
            // direction (0, 1, 0), speed 5 and a 0.1 second tick add 0.5 degrees about y.
            RotateObjectsJob job = new RotateObjectsJob()
            {
                TypeRotationObject = nRotateTypes,
                // The time since the last tick, so every tick rate turns at the same speed.
                TimeGame = _tickTime,
                SpeedRotation = nSpeedRotation,
                RotationDirection = nRotationDirection,
                CanExecutes = nCanExecutes,
                CurrentRotation = nCurrents
            };
            
            // Built from the current transform list each tick, with quantityCpuUnits as the
            // desired job count.
            TransformAccessArray ta = new TransformAccessArray(_objectsForRotation.ToArray(), quantityCpuUnits);
            
            JobHandle jh = job.Schedule(ta);
            // Complete blocks until every transform is done, so the results can be read back on
            // the same tick.
            jh.Complete();
            
            if (jh.IsCompleted)
            {
                // Only entries switched on are copied back, since the job leaves the rest
                // untouched.
                for (int i = 0; i < nCurrents.Length; i++)
                {
                    if (_canExecutes[i])
                    {
                        _currentsRotation[i] = nCurrents[i];
                    }
                }
                
                // TempJob memory must be disposed; each array is freed here after the read-back.
                nCanExecutes.Dispose();
                nSpeedRotation.Dispose();
                nRotateTypes.Dispose();
                nRotationDirection.Dispose();
                ta.Dispose();
                nCurrents.Dispose();
            }
        }

        void CleanUpJob()
        {
            
        }

        public void RemoveRotateObject(int i)
        {
            // With cleaning off the entry stays in place and is just skipped by the job, so no
            // index changes.
            if (!canCleanSystem)
            {
                _canExecutes[i] = false;
                return;
            }
            
            // The same index is removed from every list to keep them aligned.
            _objectsForRotation.RemoveAt(i);
            _speedRotations.RemoveAt(i);
            _directionsToRotate.RemoveAt(i);
            _rotatesTypes.RemoveAt(i);
            _canExecutes.RemoveAt(i);
            _currentsRotation.RemoveAt(i);
            // The removed RotateObject is marked as out of the job with id -1.
            _rotateObjects[i].isInJob = false;
            _rotateObjects[i].idObject = -1;
            _rotateObjects.RemoveAt(i);
            
            // Every later entry moved down one place, so each remaining RotateObject gets its new
            // index; e.g. removing index 1 of 4 turns ids 2 and 3 into 1 and 2.
            for (int j = 0; j < _objectsForRotation.Count; j++)
            {
                _rotateObjects[j].idObject = j;
            }
        }

        #endregion
    }
}
