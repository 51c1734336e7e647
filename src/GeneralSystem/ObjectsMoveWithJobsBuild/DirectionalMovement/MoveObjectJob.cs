/*
 * Moves this object through a shared MoveObjectJobManage by holding one slot in that manager's
 * per-object arrays. On the first Activate with autoAdd set, AddToJob passes the transform, start
 * position, target and move settings to IntoJob and keeps the returned index. Later activations
 * only write that slot's positionsToGo and canExecutes entries. ExitObjectFromJob runs the arrival
 * actions and, with autoExit, releases the slot and clears _alreadyAdd so the next Activate
 * registers again. OnEnable calls Activate when autoEnable is set, after Awake has resolved the
 * manager and renderer.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric.Targets;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement
{
    public class MoveObjectJob : MonoBehaviour
    {
        [SerializeField] private bool autoEnable = true;
        [SerializeField] private MoveObjectJobSo moveSettings;

        [SerializeField] private bool useInstance;
        [ConditionalPropertyInverse("useInstance")]
        public MoveObjectJobManage moveObjectJobManage;

        /// <summary>
        /// Slot index returned by IntoJob; every write into the manager's positionsToGo and
        /// canExecutes arrays goes through it.
        /// </summary>
        public int idObjectInJob = 0;

        [Header("Actions when Arrive")]
        public bool useActionsWhenArrive;
        [ConditionalProperty("useActionsWhenArrive")]
        public bool disableRendererWhenArrive;
        [ConditionalProperty("disableRendererWhenArrive")]
        public MeshRenderer meshRenderer;
        [ConditionalProperty("useActionsWhenArrive")]
        public bool useFeelComponent;
        [ConditionalProperty("useFeelComponent")]
        public InteractionFeelComponent InteractionFeelComponent;

        public bool usePlayerTarget;
        
        [ConditionalPropertyInverse("usePlayerTarget")]
        public Vector3 toTarget;
        /// <summary>
        /// Set by AddToJob and cleared only when ExitObjectFromJob releases the slot, so the object
        /// is not registered twice.
        /// </summary>
        private bool _alreadyAdd = false;

        private Transform _fromTarget;

        private bool _isWaiting;
        private Renderer _mRenderer;
    
        private void Awake()
        {
            // With useInstance, the shared singleton replaces any manager assigned in the
            // inspector.
            if (useInstance)
            {
                moveObjectJobManage = MoveObjectJobManage.Instance;
            }

            // _fromTarget is not set anywhere else, so the start position given to IntoJob is this
            // object's own position.
            if (_fromTarget == null)
            {
                _fromTarget = transform;
            }

            // A renderer assigned in the inspector (for example on a child) is kept; otherwise the
            // one on this object is taken, if any.
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<MeshRenderer>();
            }

        }

        private void OnEnable()
        {
            if (autoEnable)
            {
                Activate();
            }
        }
        
        public void Activate()
        {
            // Each axis of the target is the current position plus its own draw from
            // Helpers.RandomValueFloat(0, multiplierRandom), so the three offsets differ.
            if (moveSettings.useRandomPosition)
            {
                toTarget = new Vector3(
                    transform.position.x + Helpers.RandomValueFloat(0f, moveSettings.multiplierRandom),
                    transform.position.y + Helpers.RandomValueFloat(0f, moveSettings.multiplierRandom), 
                    transform.position.z + Helpers.RandomValueFloat(0f, moveSettings.multiplierRandom)
                );
            }

            // An object that is already registered only re-arms its slot and, unless it follows
            // the player, writes its target there.
            if (moveSettings.autoAdd && !_alreadyAdd)
            {
                AddToJob();
            }
            else
            {
                moveObjectJobManage.canExecutes[idObjectInJob] = true;

                if (!usePlayerTarget)
                {
                    moveObjectJobManage.positionsToGo[idObjectInJob] = toTarget;
                }   
            }

            // Runs after either branch, so the player position read now overrides toTarget in the
            // slot, including the target just given to IntoJob.
            if (usePlayerTarget)
            {
                moveObjectJobManage.positionsToGo[idObjectInJob] = ObjectTargetPlayerManager.Instance.GetPlayerPosition(transform.position);
            }

            // A mover with no renderer of its own and none assigned has nothing to show.
            if (meshRenderer != null)
            {
                meshRenderer.enabled = true;
            }
        }

        private void OnDisable()
        {
            // Shows the renderer that ExitObjectFromJob hid, so a re-enabled object starts
            // visible.
            if (disableRendererWhenArrive)
            {
                meshRenderer.enabled = true;
            }
        }

        private void AddToJob()
        {
            if (_alreadyAdd)return;

            _alreadyAdd = true;

            idObjectInJob = moveObjectJobManage.IntoJob(this,transform, 
                moveSettings.speedMovement, 
                moveSettings.canUseRandomSpeedMovement, 
                moveSettings.speedRotation,
                moveSettings.canUseRandomSpeedRotation,
                _fromTarget.position, 
                toTarget, 
                moveSettings.orientationRotation,
                moveSettings.timeToRevertAction,
                moveSettings.typeModeJob);
        }

        public void ExitObjectFromJob()
        {
            if (disableRendererWhenArrive)
            {
                meshRenderer.enabled = false;   
            }

            if (useFeelComponent)
            {
                InteractionFeelComponent.FeelGeneric();
            }
            
            // Without autoExit the slot stays registered and _alreadyAdd stays true, so a later
            // Activate re-arms the same slot.
            if (!moveSettings.autoExit) return;

            moveObjectJobManage.ExitJob(idObjectInJob);
            _alreadyAdd = false;
        }

        /// <summary>
        /// Changes the destination of an object that is already registered and re-arms its slot;
        /// idObjectInJob indexes the manager's arrays directly, so it must be a slot the manager
        /// handed out.
        /// </summary>
        public void SetPosition(Vector3 newTarget)
        {
            toTarget = newTarget;
            moveObjectJobManage.positionsToGo[idObjectInJob] = toTarget;
            moveObjectJobManage.canExecutes[idObjectInJob] = true;
        }
    }
}
