/*
 * Scatters the child pieces of a breakable object each time it is enabled, and puts them back each
 * time it is disabled, so the same object can be shown again. Awake records each child's local
 * position and rotation and makes its Rigidbody kinematic. OnEnable releases the bodies with
 * random impulses, and OnDisable restores the recorded poses and freezes them. With
 * useAttractByPlayer, a coroutine waits timeToAttract seconds and then hands the pieces from
 * physics to their MoveObjectJob components, which OnDisable switches off again.
 */
using System.Collections;
using RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild
{
    public class DestructionExplosion : MonoBehaviour
    {
        [Range(0.1f, 50f)] public float explosionForce;
        /// <summary>
        /// The arrays below are filled in Awake with one entry per child in child order, so an
        /// index names the same piece in each of them.
        /// </summary>
        public GameObject[] _gameObjectsChildren;
        public Rigidbody[] _rigComponents;
        public Vector3[] _positionsElements;
        public Quaternion[] _rotationsElements;
        public bool useAttractByPlayer;

        [ConditionalProperty("useAttractByPlayer")] [Range(0.5f, 5f)]
        public float timeToAttract;

        [ConditionalProperty("useAttractByPlayer")]
        public MoveObjectJob[] moveObjectChild;

        [ConditionalProperty("useAttractByPlayer")]
        public Collider[] _colliderComponents;

        [ConditionalProperty("useAttractByPlayer")]
        public MoveObjectJobManage moveObjectJobManageScript;

        private Coroutine _attractCoroutine;

        void Awake()
        {
            // Every child must carry a Rigidbody, since the loop sets isKinematic on whatever
            // GetComponent returns.
            var numberObjectsChildren = gameObject.transform.childCount;
            _positionsElements = new Vector3[numberObjectsChildren];
            _gameObjectsChildren = new GameObject[numberObjectsChildren];
            _rigComponents = new Rigidbody[numberObjectsChildren];
            _rotationsElements = new Quaternion[numberObjectsChildren];
            _colliderComponents = new Collider[numberObjectsChildren];

            for (var index = 0; index < numberObjectsChildren; index++)
            {
                _positionsElements[index] = gameObject.transform.GetChild(index).localPosition;
                _rotationsElements[index] = gameObject.transform.GetChild(index).localRotation;
                _gameObjectsChildren[index] = gameObject.transform.GetChild(index).gameObject;
                _rigComponents[index] = gameObject.transform.GetChild(index).gameObject.GetComponent<Rigidbody>();
                _rigComponents[index].isKinematic = true;
            }

            // A child lacking a MoveObjectJob or Collider is logged, and its slot in that array
            // stays null.
            if (useAttractByPlayer)
            {
                moveObjectChild = new MoveObjectJob[_gameObjectsChildren.Length];
                for (var index = 0; index < _gameObjectsChildren.Length; index++)
                {
                    if (_gameObjectsChildren[index].TryGetComponent(out MoveObjectJob moveObjectJob))
                    {
                        moveObjectChild[index] = moveObjectJob;
                        // Each child job is pointed at the shared manager whose canExecutes flags
                        // AttractToPlayer raises.
                        moveObjectChild[index].moveObjectJobManage = moveObjectJobManageScript;
                    }
                    else
                    {
                        GameLog.LogError("There are a children without MoveObjectJob component, fix", gameObject);
                    }

                    if (_gameObjectsChildren[index].TryGetComponent(out Collider collider))
                    {
                        _colliderComponents[index] = collider;
                    }
                    else
                    {
                        GameLog.LogError("There are a children without Collider component, fix", gameObject);
                    }
                }
            }
        }

        void OnEnable()
        {
            EffectExplosion();
        }

        void OnDisable()
        {
            // Restoring the local pose and the kinematic state returns the object to how Awake
            // left it, ready for the next OnEnable.
            for (var index = 0; index < _gameObjectsChildren.Length; index++)
            {
                _gameObjectsChildren[index].transform.localPosition = _positionsElements[index];
                _gameObjectsChildren[index].transform.localRotation = _rotationsElements[index];
                if (!_rigComponents[index].isKinematic)
                    _rigComponents[index].isKinematic = true;
            }

            if (!useAttractByPlayer) return;

            for (var index = 0; index < moveObjectChild.Length; index++)
            {
                moveObjectChild[index].enabled = false;
                _colliderComponents[index].enabled = true;
            }

            // Stops a pending attraction so pieces restored here are not handed to their jobs
            // later.
            StopCoroutine(_attractCoroutine);
        }

        void EffectExplosion()
        {
            // Example: explosionForce 10 and a 0.02 s frame give an impulse of 10 × 200 × 0.02 =
            // 40 along a random unit direction, so the frame time at enable sets the strength.
            for (var index = 0; index < _rigComponents.Length; index++)
            {
                _rigComponents[index].isKinematic = false;
                var randVector3 = Random.insideUnitSphere;
                randVector3.Normalize();
                _rigComponents[index].AddForce(randVector3 * explosionForce * 200f * Time.deltaTime,
                    ForceMode.Impulse);
            }

            if (useAttractByPlayer)
                _attractCoroutine = StartCoroutine(AttractToPlayer(timeToAttract));
        }

        /// <summary>
        /// The manager's flags are raised first. Then each piece is made kinematic with its
        /// collider off, so physics no longer moves it while its MoveObjectJob runs.
        /// </summary>
        IEnumerator AttractToPlayer(float timeTo)
        {
            yield return new WaitForSeconds(timeTo);

            for (var index = 0; index < moveObjectJobManageScript.canExecutes.Count; index++)
                moveObjectJobManageScript.canExecutes[index] = true;

            for (var index = 0; index < moveObjectChild.Length; index++)
            {
                _rigComponents[index].isKinematic = true;
                _colliderComponents[index].enabled = false;
                moveObjectChild[index].enabled = true;
            }
        }

        void FreezeRigidities()
        {
            foreach (var rig in _rigComponents)
                rig.isKinematic = true;
        }
    }
}
