/*
 * Breaks an object into pooled debris when contact rules are met. Start fills health and, in Break
 * mode, breaks the object at once. Tagged contacts either break it outright in Automatic mode or,
 * in ByDamage mode, subtract damage read from a DestructionDamage on the other object.
 * ManageDestruction plays feels, requests debris from the player's object manager or an assigned
 * one, optionally recycles itself, sets up each debris child according to
 * destructionAfterCollision and deactivates itself. Each hit consumes the hitter's canApplyDamage
 * flag, so the hitter decides when it may deal damage again.
 */
using System.Collections.Generic;
using System.Linq;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild
{
    public class DestructionState : MonoBehaviour
    {
        [Header("General Settings")]
        [SerializeField] private DestructionModeInitial _destructionModeInitial;
        [TagSelector]
        [SerializeField] private string[] tagsPlayer;
        [TagSelector]
        [SerializeField] private string[] tagsCanInteract;
        /// <summary>
        /// Passed to each debris child as its floor layer mask in WithCollision mode.
        /// </summary>
        [SerializeField] private LayerMask layerToIgnore;
        [Range(0.1f, 10)]
        public float forceExplosion;
        public bool TogetherWhenBreak;
        [Range(0.1f, 10)]
        public float longRay;

        [Header("Object Pool")] 
        [SerializeField] private bool useInstance;
        [ConditionalPropertyInverse("useInstance")]
        [SerializeField] private ObjectManagerGeneric _objectManagerGeneric;
        /// <summary>
        /// The object definition requested from the pool at this object's position when it breaks.
        /// </summary>
        [SerializeField] private ObjectScriptableObject objectWhenBreak;
        
        [Header("Damage Settings")]
        [SerializeField] private DestructionCondition destructionCondition;
        [ConditionalHide("destructionCondition", (int)DestructionCondition.Automatic)]
        [SerializeField] private bool automaticRecycle;
        [ConditionalHide("destructionCondition", (int)DestructionCondition.ByDamage)]
        [SerializeField, Range(1, 1000)] private float health;
        [ConditionalHide("destructionCondition", (int)DestructionCondition.ByDamage)]
        public float _currentHealth;
        /// <summary>
        /// Replaced on every break with the direct children of the spawned debris object.
        /// </summary>
        public List<GameObject> objectChildren;
        [Header("After Destruction")]
        [SerializeField] private DestructionAfterCollision destructionAfterCollision;
        [Tooltip("Only work with collision enter part")]
        [SerializeField, Range(0.1f, 10)] private float timeToDestroy;
        
        [Header("Feel Components")] 
        [SerializeField] private bool useFeelComponentWhenDamage;
        [SerializeField, ConditionalProperty("useFeelComponentWhenDamage")] private InteractionFeelComponent _interactionFeelComponentWhenDamage;
        [SerializeField] private bool useFeelComponentWhenBroke;
        [SerializeField, ConditionalProperty("useFeelComponentWhenBroke")] private InteractionFeelComponent _interactionFeelComponentWhenBroke;
        /// <summary>
        /// Has no toggle and is called on every player crash in Automatic mode, so it must be
        /// assigned when tagsPlayer is used there.
        /// </summary>
        [SerializeField] private InteractionFeelComponent _interactionFeelComponentWithPlayer;

        /// <summary>
        /// Setup runs before health is filled, so an object in Break mode breaks on its first
        /// frame before _currentHealth is ever set from health.
        /// </summary>
        private void Start()
        {
            SetupState();
            SetupVars();
        }

        /// <summary>
        /// The two tag checks are independent; a tag listed in both runs both branches in the same
        /// call.
        /// </summary>
        private void OnCollisionEnter(Collision other)
        {
            if (Helpers.VerifiedString(tagsPlayer, other.gameObject.tag))
            {
                if (destructionCondition == DestructionCondition.Automatic)
                {
                    CrashWithPlayer();
                }

                if (destructionCondition == DestructionCondition.ByDamage)
                {
                    DamageVerified(other.gameObject);
                }
            }

            if (Helpers.VerifiedString(tagsCanInteract, other.gameObject.tag))
            {
                if (destructionCondition == DestructionCondition.Automatic)
                {
                    ManageDestruction();
                }

                if (destructionCondition == DestructionCondition.ByDamage)
                {
                    DamageVerified(other.gameObject);
                }
            }
        }
        
        /// <summary>
        /// Same rules as the collision handler, for trigger colliders.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (Helpers.VerifiedString(tagsPlayer, other.gameObject.tag))
            {
                if (destructionCondition == DestructionCondition.Automatic)
                {
                    CrashWithPlayer();
                }

                if (destructionCondition == DestructionCondition.ByDamage)
                {
                    DamageVerified(other.gameObject);
                }
            }
            if (Helpers.VerifiedString(tagsCanInteract, other.gameObject.tag))
            {
                if (destructionCondition == DestructionCondition.Automatic)
                {
                    ManageDestruction();
                }

                if (destructionCondition == DestructionCondition.ByDamage)
                {
                    DamageVerified(other.gameObject);
                }
            }
        }


        private void SetupVars()
        {
            _currentHealth = health;
        }

        /// <summary>
        /// In Break mode the object breaks as soon as it starts, without any contact.
        /// </summary>
        private void SetupState()
        {
            if (_destructionModeInitial == DestructionModeInitial.Break)
            {
                ManageDestruction();
            }
        }
        
        private void DamageVerified(GameObject damageableObject)
        {
            // Contacts without a DestructionDamage, or whose flag is already spent, are ignored
            // entirely.
            if (!damageableObject.TryGetComponent<DestructionDamage>(out var damageHit) || !damageHit.canApplyDamage)
            {
                return;
            }
            // The damage feel plays before the health check, so a killing hit also plays the break
            // feel.
            if (useFeelComponentWhenDamage)
            {
                _interactionFeelComponentWhenDamage.FeelEvent();
            }
            
            // Spending the flag means one contact deals damage only once until the hitter sets it
            // again.
            damageHit.canApplyDamage = false;
            _currentHealth -= damageHit.damageHit;
            
            if (_currentHealth <= 0)
            {
                ManageDestruction();
            }
        }
        
        private void CrashWithPlayer()
        {
            _interactionFeelComponentWithPlayer.FeelEvent();
            ManageDestruction();
        }

        /// <summary>
        /// Order matters: feel first, then debris, then recycling, and only after that the object
        /// is disabled.
        /// </summary>
        private void ManageDestruction()
        {
            if (useFeelComponentWhenBroke)
            {
                _interactionFeelComponentWhenBroke.FeelEvent();
            }
            EntityObjectCreate objectBreak;
            if (useInstance)
            {
                objectBreak = ObjectManagerPlayer.Instance.Request(objectWhenBreak, gameObject.transform.position);
            }
            else
            {
                objectBreak = _objectManagerGeneric.Request(objectWhenBreak, gameObject.transform.position);
            }

            if (automaticRecycle && gameObject.TryGetComponent<RecycleObject>(out var recycleObject))
            {
                recycleObject.Release();
            }

            // The debris pieces are the children of the spawned object; an empty pool spawns none.
            if (objectBreak != null)
            {
                // Cast<Transform> enumerates only direct children, so grandchildren of the debris
                // object are not configured.
                objectChildren = objectBreak.ObjectPool.transform.Cast<Transform>().Select(child => child.gameObject).ToList();
                objectChildren.ForEach(SetValueToChild);
            }

            // The broken object is hidden in every mode, so a later contact cannot break it again;
            // its debris is what is left.
            gameObject.SetActive(false);
        }

        private void SetValueToChild(GameObject objectGame)
        {
            switch (destructionAfterCollision)
            {
                case DestructionAfterCollision.WithCollision:
                    // Each piece gets its own ChildDestruction carrying this object's ray length,
                    // interaction tags and floor mask.
                    var childDestruction = objectGame.AddComponent<ChildDestruction>();
                    childDestruction.longRayCast = longRay;
                    childDestruction.tagsCanInteract = tagsCanInteract.ToList();
                    childDestruction.floorLayerMask = layerToIgnore;
                    break;
                
                case DestructionAfterCollision.WithoutCollision:
                    // Only pieces with a MeshCollider are destroyed after the delay, and this
                    // object is scheduled with them. Other pieces just log a message and remain.
                    if (objectGame.TryGetComponent<MeshCollider>(out _))
                    {
                        Destroy(objectGame, timeToDestroy);
                        Destroy(gameObject, timeToDestroy);
                    }
                    else
                    {
                        Debug.Log("Object doesnt has MeshCollider");
                    }

                    break;
                case DestructionAfterCollision.DisableObject:
                    gameObject.SetActive(false);
                    break;
                default:
                    // A value outside the three listed cases throws while the debris is being set
                    // up.
                    throw new System.ArgumentOutOfRangeException();
            }
        }

    }
}
