/*
 * Pooled bubble that chases the player in two phases and applies lava or poison damage by type. In
 * phase one it moves at speed until within stopDistance, then switches to phase two and starts a
 * timed shutdown: after timeToDisableAfterEnterSecondPhase it stops moving, and timeToRecycle
 * seconds later it returns to the pool through recycleObject. Phase two follows faster, down to
 * stopDistance2PPhase. Lava bubbles hit once on entry and grow once reached; poison bubbles damage
 * repeatedly while the player stays inside.
 */
using System;
using RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater;
using RaldaLor.Scripts.GeneralSystem.DamageManager;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric.Targets;
using RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement;
using RaldaLor.Scripts.UtilsBuild;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.MiniBoss
{
    public class BubbleFollower : MonoBehaviour
    {
        [TagSelector][SerializeField]private string[] playerTag;
        public TypeBubble typeBubble;
        public Transform target;  
        public float speed = 5f;  
        public float stopDistance = 2f;  
        
        public float speedSecondPhase = 10f;  
        public float stopDistance2PPhase = 0.5f;  
        /// <summary>
        /// Public, but OnEnable resets it to false, and Update sets it when the first stop distance
        /// is reached.
        /// </summary>
        public bool isSecondPhase = false;
        
        public float timeToDisableAfterEnterSecondPhase = 2f;
        public float timeToRecycle = 5f;

        [SerializeField] private RecycleObject recycleObject;
        /// <summary>
        /// Guards CollisionWithPoison, so repeated enters or exits don't start or cancel the repeat
        /// twice.
        /// </summary>
        private bool currentStatePoison = false;
        /// <summary>
        /// DisableBubble clears this to freeze movement before recycling, and OnEnable sets it
        /// again.
        /// </summary>
        private bool canExecute = true;

        /// <summary>
        /// Scale the lava tween grows to. OnEnable restores the _startScale captured in Awake.
        /// </summary>
        public Vector3 targetScale = new Vector3(18, 18, 18);
        private Vector3 _startScale;

        private void Awake()
        {
            // Captured once, before any tween has changed the scale, so every reuse starts from
            // the object's original size.
            _startScale = transform.localScale;
        }
        
        /// <summary>
        /// Pooled objects are re-enabled, so the target, flags and the scale set by the lava tween
        /// are reset here each time.
        /// </summary>
        private void OnEnable()
        {
            target = ObjectTargetPlayerManager.Instance.playerTransform;
            canExecute = true;
            isSecondPhase = false;
            transform.localScale = _startScale;
        }

        /// <summary>
        /// A bubble recycled with the player inside stops its poison, so the next entry starts it
        /// again.
        /// </summary>
        private void OnDisable()
        {
            currentStatePoison = false;
            CancelInvoke(nameof(ConstantDamagePoison));
        }

        /// <summary>
        /// Only tags in playerTag count. Lava deals one hit per entry, and poison starts repeating
        /// damage.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (!Helpers.VerifiedString(playerTag, other.tag)) return;
            
            switch (typeBubble)
            {
                case TypeBubble.Lava:
                    LavaDamage();
                    break;
                case TypeBubble.Poison:
                    CollisionWithPoison(true);
                    break;
                case TypeBubble.Explosive:
                case TypeBubble.BlackHole:
                case TypeBubble.Blinding:
                case TypeBubble.Rain:
                case TypeBubble.Huge:
                case TypeBubble.Slow:
                case TypeBubble.Electricity:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// Poison is the only type with an exit action: it stops the repeating damage. Other listed
        /// types do nothing, and a value outside the list throws.
        /// </summary>
        private void OnTriggerExit(Collider other)
        {
            if (!Helpers.VerifiedString(playerTag, other.tag)) return;
            
            switch (typeBubble)
            {
                case TypeBubble.Poison:
                    CollisionWithPoison(false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                case TypeBubble.Explosive:
                case TypeBubble.BlackHole:
                case TypeBubble.Lava:
                case TypeBubble.Blinding:
                case TypeBubble.Rain:
                case TypeBubble.Huge:
                case TypeBubble.Slow:
                case TypeBubble.Electricity:
                    break;
            }
        }

        /// <summary>
        /// While farther than the active stop distance, moves straight toward target by speed *
        /// deltaTime each frame. Example: speed 5 at 60 fps moves about 0.083 units per frame.
        /// </summary>
        void Update()
        {
            if(!canExecute) return;
                
            if (!isSecondPhase)
            {
                if (Vector3.Distance(transform.position, target.position) > stopDistance)
                {
                    Vector3 direction = (target.position - transform.position).normalized;
                    transform.position += direction * (speed * Time.deltaTime);
                }
                else
                {
                    Debug.Log("Ha sido alcanzado");
                    // Setting the flag here makes AutoDestroy run only once; later frames take the
                    // second-phase branch.
                    isSecondPhase = true;
                    AutoDestroy();
                }
                return;
            }

            // Phase two keeps following at speedSecondPhase to the closer stopDistance2PPhase
            // until DisableBubble clears canExecute.
            if (Vector3.Distance(transform.position, target.position) > stopDistance2PPhase)
            {
                Vector3 direction = (target.position - transform.position).normalized;
                transform.position += direction * (speedSecondPhase * Time.deltaTime);
            }
            else
            {
                Debug.Log("Veneno con el jugador ");
            }
        }
        
        /// <summary>
        /// Starts the shutdown chain: DisableBubble runs after timeToDisableAfterEnterSecondPhase,
        /// then RecycleObjects timeToRecycle seconds later. With the defaults (2 + 5), the bubble
        /// returns to the pool 7 seconds after reaching the player.
        /// </summary>
        private void AutoDestroy()
        {
            Invoke(nameof(DisableBubble), timeToDisableAfterEnterSecondPhase);
            if (typeBubble == TypeBubble.Lava)
            {
                LavaEffect();
            }
        }

        private void DisableBubble()
        {
            canExecute = false;
            Invoke(nameof(RecycleObjects), timeToRecycle);
        }
        
        private void RecycleObjects()
        {
            recycleObject.Release();
        }
        
        /// <summary>
        /// A call that matches the current state returns early, so a second enter doesn't add
        /// another repeat.
        /// </summary>
        private void CollisionWithPoison(bool state)
        {
            Debug.Log("lamando a veneno");
            if (currentStatePoison == state) return;
            currentStatePoison = state;
            if (currentStatePoison)
            {
                // Deals 1 damage every 0.2 seconds from the moment of entry, which is 5 damage per
                // second while inside.
                InvokeRepeating(nameof(ConstantDamagePoison), 0f, 0.2f);
            }
            else
            { 
                CancelInvoke(nameof(ConstantDamagePoison));
            }
        }
        
        private void ConstantDamagePoison()
        {
            DamageManager.Instance.ReceiveDamage(1);
        }

        private void LavaEffect()
        {
            Debug.Log("Aplicandole escala");
            // Grows to targetScale over 3 seconds with a bouncing ease. Scaling the transform also
            // scales its trigger, so the bubble registers entries over a wider area.
            transform.DOScale(targetScale, 3f).SetEase(Ease.OutBounce);
        }

        private void LavaDamage()
        {
            // One 30-damage hit per entry; staying inside deals no further lava damage.
            DamageManager.Instance.ReceiveDamage(30);
        }
    }
}
