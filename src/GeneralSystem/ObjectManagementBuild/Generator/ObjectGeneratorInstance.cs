/*
 * Spawns objects of one pooled type through the FactoryObjectsManage on the same object, cycling
 * through spawn points. Only the ByTime mode spawns here. A repeating invoke calls ByTimeLogic,
 * which drops inactive objects from the tracked list and then spawns one if fewer than
 * maxObjectLive are tracked. The total budget, objectsRemains, is set once in Awake and counted
 * down per spawn; when it runs out, the repeat is cancelled.
 */
using System;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Generator
{
    [RequireComponent(typeof(FactoryObjectsManage))]
    public class ObjectGeneratorInstance : MonoBehaviour
    {
        [Header("General Settings")]
        [SerializeField]
        private TypeSpawnObjects typeSpawnObjects;

        /// <summary>
        /// Budget left across all waves; for example, 10 per wave times 3 waves gives 30.
        /// </summary>
        public int objectsRemains;

        [Header("Wave Settings")]
        [SerializeField]
        [Range(1, 20)]
        private int waveQuantity;

        [SerializeField]
        [Range(1, 400)]
        private int quantityObjectByWave;

        [SerializeField]
        [Range(1, 20)]
        private int maxObjectLive;

        [Header("Time Settings")]
        [ConditionalHide(nameof(typeSpawnObjects), (int)TypeSpawnObjects.ByTime)]
        [Range(0.1f, 15f)]
        [SerializeField]
        private float timeToAction;

        [Header("Objects Settings")]
        [Space(2)]
        [SerializeField]
        private ObjectScriptableObject objectSriptable;

        [SerializeField]
        private Transform[] positionToSpawnObject;
        /// <summary>
        /// Starts at -1 so the first spawn uses point 0.
        /// </summary>
        private int _currentPositionGenerate = -1;

        public List<GameObject> _objectsCreate;
        private int _currentWaveQuantity;

        [ConditionalProperty(nameof(useEventWhenComplete))]
        private FactoryObjectsManage _factoryObjects;
        private int _quantityObjectByWave;
        private bool useEventWhenComplete;
        void Awake()
        {
            _factoryObjects = GetComponent<FactoryObjectsManage>();
            // Computed only here, so disabling and re-enabling continues from the remaining budget
            // instead of refilling it.
            objectsRemains = quantityObjectByWave * waveQuantity;
        }

        /// <summary>
        /// Runs on every enable, so spawning stopped by OnDisable starts again.
        /// </summary>
        void OnEnable()
        {
            switch (typeSpawnObjects)
            {
                case TypeSpawnObjects.ByTime:
                    // The first call is immediate, then one follows every timeToAction seconds.
                    InvokeRepeating(nameof(ByTimeLogic), 0, timeToAction);
                    break;
                // These modes start nothing here.
                case TypeSpawnObjects.ByCountActive:
                    break;
                case TypeSpawnObjects.ByEvent:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        void OnDisable()
        {
            // Clearing only stops tracking; the spawned objects keep their active state.
            _objectsCreate.Clear();
            CancelInvoke(nameof(ByTimeLogic));
        }

        void ByTimeLogic()
        {
            ValidateState();

            // Skips this tick when the cap is reached, so the next spawn waits until a tracked
            // object is deactivated.
            if (_objectsCreate.Count >= maxObjectLive)
            {
                return;
            }
            GenerateObject();
        }

        void ValidateState()
        {
            for (int index = 0; index < _objectsCreate.Count; index++)
            {
                if (!_objectsCreate[index].gameObject.activeSelf)
                {
                    _objectsCreate.RemoveAt(index);
                }
            }
        }

        void GenerateObject()
        {
            if (objectsRemains > 0)
            {
                // Round-robin over spawn points: with three points the indices go 0, 1, 2, 0.
                if (_currentPositionGenerate >= positionToSpawnObject.Length - 1)
                {
                    _currentPositionGenerate = -1;
                }

                _currentPositionGenerate++;

                Vector3 spawnPosition = positionToSpawnObject[_currentPositionGenerate].position;

                _objectsCreate.Add(_factoryObjects.Create(objectSriptable.idInInventory, _factoryObjects, spawnPosition).ObjectPool);

                objectsRemains--;
            }
            else
            {
                // Reached on the tick after the last spawn; the repeat stops here.
                CancelInvoke(nameof(ByTimeLogic));
                GameLog.LogMessage("The Generator Object is finished!", gameObject);
            }
        }
    }
}
