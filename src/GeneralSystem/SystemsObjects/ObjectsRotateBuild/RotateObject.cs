/*
 * Registers a transform as a job with a shared rotation manager and keeps the index it gets back.
 * It then turns that job on or off through the manager's _canExecutes array, using a mesh
 * visibility check every two seconds. Unity runs Awake, then OnEnable, then Start. So when
 * useInstanceRotation is set, the first OnEnable finds no manager yet and skips registration, and
 * Start does it instead. On disable, a canDisable object only pauses its job; otherwise the job is
 * removed and the rotation reset.
 */
using RaldaLor.Scripts.UtilsBuild;
using Unity.Mathematics;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.ObjectsRotateBuild
{
    public class RotateObject : MonoBehaviour
    {
        /// <summary>
        /// -1 means not yet registered; OnEnable and Start register only while it holds this value.
        /// </summary>
        public int idObject = -1;

        /// <summary>
        /// When set, Start replaces the Inspector manager with RotateObjectsManage.Instance.
        /// </summary>
        public bool useInstanceRotation;

        [SerializeField] 
        private bool canDisable = false;

        [Header("Settings")]
        [SerializeField] private bool useCustomTransform = false;
        [SerializeField] [ConditionalProperty(nameof(useCustomTransform))]
        private Transform customTransform;
        [SerializeField] [ConditionalPropertyInverse(nameof(useInstanceRotation))]
        private RotateObjectsManage rotateObjectsManage;

        [SerializeField] private RotateType rotateType;
        [SerializeField] private Vector3 direction;
        [Tooltip("When use the randomSpeed this var, will be not use.")]
        [SerializeField][UnityEngine.Range(0.1f, 1000f)]
        private float speedRotation;
        [SerializeField] private bool useRandomSpeed = false;
        [UnityEngine.Range(0.1f, 100f)] [SerializeField] [ConditionalProperty(nameof(useRandomSpeed))]
        private float minRandomSpeed;
        [UnityEngine.Range(0.1f, 100f)] [SerializeField] [ConditionalProperty(nameof(useRandomSpeed))]
        private float maxRandomSpeed;
        
        /// <summary>
        /// Not configure.
        /// </summary>
        public bool isInJob;
        
        /// <summary>
        /// Check if this object is in range to updated transform.
        /// </summary>
        public MeshRenderer meshRenderer;
        
        private float _currentSpeed;

        private void Awake()
        {
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<MeshRenderer>();
            }
            
            Validation();
            
            // The speed is fixed once at Awake, before the first enable can register the job;
            // changing the speed fields afterwards has no effect on the registered job.
            _currentSpeed = useRandomSpeed ? Helpers.RandomValuePositiveFloat(minRandomSpeed, maxRandomSpeed) : speedRotation;
        }

        private void Start()
        {
            if (useInstanceRotation)
            {
                // This runs after the first OnEnable, so the singleton is in place before Start
                // calls AddToRotateManage.
                rotateObjectsManage = RotateObjectsManage.Instance;
            }
            
            if (idObject == -1) AddToRotateManage();
        }

        private void OnEnable()
        {
            if (idObject == -1)
            {
                AddToRotateManage();
            }
            else
            {
                // A registered object re-opens its job only when canDisable is set and isInJob is
                // true.
                if (canDisable && isInJob)
                {
                    rotateObjectsManage._canExecutes[idObject] = true;
                }
            }
            
            // CustomUpdate runs at once and then every 2 seconds until OnDisable cancels it.
            InvokeRepeating(nameof(CustomUpdate), 0.0f, 2f);
        }
    
        private void OnDisable()
        {
            // canDisable keeps the job registered and only pauses it, so re-enabling can resume it
            // without registering again.
            if (canDisable)
            {
                rotateObjectsManage._canExecutes[idObject] = false;
            }
            else
            {
                DisableRotation();
            }
            
            CancelInvoke(nameof(CustomUpdate));

        }
        
        private void CustomUpdate()
        {
            // An off-screen object has its job paused and resumes on the first check after it
            // becomes visible.
            if (meshRenderer.isVisible == false)
            {
                rotateObjectsManage._canExecutes[idObject] = false;
                return;
            }
            
            rotateObjectsManage._canExecutes[idObject] = true;
        }

        private void AddToRotateManage()
        {
            if (rotateObjectsManage == null)
            {
                // Without a manager, idObject stays -1 and a later enable tries again.
                return;
            }
            Transform currentTransform = gameObject.transform;
            if (useCustomTransform)
            {
                currentTransform = customTransform;
            }

            // AddRotationJob returns a 1-based id, or -10 on failure; a response of 1 maps to
            // index 0.
            int response = rotateObjectsManage.AddRotationJob(currentTransform, _currentSpeed, direction, rotateType, this);

            if (response == -10)
            {
                return;
            }
            
            idObject = response - 1;
        }

        private void Validation()
        {
            // The range is checked only when random speed is used; a reversed range such as min
            // 50, max 20 is replaced by 0 to 100.
            if ((useRandomSpeed && minRandomSpeed > maxRandomSpeed))
            {
                GameLog.LogError("The speed min and max is incorrect, please check", gameObject);
                minRandomSpeed = 0;
                maxRandomSpeed = 100;
            }
        }

        private void DisableRotation()
        {
            // Removes the job by its index, then resets this GameObject's own rotation, not
            // customTransform's.
            rotateObjectsManage.RemoveRotateObject(idObject);
            
            gameObject.transform.rotation = Quaternion.identity;
        }
    }
}
