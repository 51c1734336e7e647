/*
 * Applies a bubble's effect to entities whose tag is in entitiesTag while they are inside its
 * trigger. Only BlackHole acts: each physics step it pulls the entity's Rigidbody toward the
 * bubble centre, or snaps it there when close, and tells NotificationBubbleManager to slow the
 * player. On exit it stops the entity and restores the player's speed. The other listed types do
 * nothing, and any type not listed throws.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater
{
    public class BubbleComponent : MonoBehaviour
    {
        [TagSelector]
        [SerializeField] private string[] entitiesTag;
        [SerializeField] private TypeBubble typeBubble;

        [Header("====== BlackHole =======")]
        [SerializeField] [ConditionalHide("typeBubble", 1)][Range(1, 500)]private float gravityStrength = 80f;
        private Rigidbody _bodyGravityBlackHole;
        /// <summary>
        /// Inside this distance, snapping to the centre replaces the pull. This keeps distance *
        /// distance from approaching zero and the force from growing without bound.
        /// </summary>
        private const float MinDistanceBlackHole = 0.50f;

        private void OnTriggerEnter(Collider other)
        {
            if (!Helpers.VerifiedString(entitiesTag, other.tag)) return;
            
            switch (typeBubble)
            {
                case TypeBubble.BlackHole:
                    // Holds the body of the entity in the current callback; stay and exit take their
                    // own entity's body again, so several entities can be inside at once.
                    _bodyGravityBlackHole = other.GetComponent<Rigidbody>();
                    break;
                // Types not listed in the cases reach default and throw
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException();
                case TypeBubble.Explosive:
                case TypeBubble.Lava:
                case TypeBubble.Blinding:
                case TypeBubble.Rain:
                case TypeBubble.Huge:
                    break;
            }
        }

        /// <summary>
        /// Runs every physics step while the entity stays inside, so the pull is applied
        /// continuously.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            if (!Helpers.VerifiedString(entitiesTag, other.tag)) return;
            
            switch (typeBubble)
            {
                case TypeBubble.BlackHole:
                    BlackHole(other);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                case TypeBubble.Explosive:
                case TypeBubble.Lava:
                case TypeBubble.Blinding:
                case TypeBubble.Rain:
                case TypeBubble.Huge:
                    break;
            }
        }
        
        private void OnTriggerExit(Collider other)
        {
            if(!Helpers.VerifiedString(entitiesTag, other.tag)) return;
            
            switch (typeBubble)
            {
                case TypeBubble.BlackHole:
                    // Stops the exiting entity's own body. If it has no Rigidbody, this throws.
                    _bodyGravityBlackHole = other.GetComponent<Rigidbody>();
                    _bodyGravityBlackHole.linearVelocity = Vector3.zero;
                    _bodyGravityBlackHole = null;
                    // Restores the player's speed on any matching exit, even if another entity is
                    // still being pulled.
                    BlackHoleLeave();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                case TypeBubble.Explosive:
                case TypeBubble.Lava:
                case TypeBubble.Blinding:
                case TypeBubble.Rain:
                case TypeBubble.Huge:
                    break;
            }
        }

        public void BlackHoleLeave()
        {
            NotificationBubbleManager.Instance.BlackHole(false);
        }

        /// <summary>
        /// Pull falls with the square of distance. With gravityStrength 80 at distance 2: 80 / 4 =
        /// 20, times 3 gives a force of 60 toward the centre. At distance 4 it is 80 / 16 * 3 = 15.
        /// </summary>
        private void BlackHole(Collider target)
        {
            _bodyGravityBlackHole = target.GetComponent<Rigidbody>();
            Vector3 direction = (transform.position - target.transform.position).normalized;

            float distance = Vector3.Distance(transform.position, target.transform.position);

            if (distance > MinDistanceBlackHole)
            {
                float gravityMagnitude = gravityStrength / (distance * distance);
                Vector3 gravityForce = direction * gravityMagnitude * 3f;
                _bodyGravityBlackHole.AddForce(gravityForce);
            }
            else
            {
                // Placing the entity at the centre and zeroing its velocity holds it there.
                target.transform.position = transform.position;
                _bodyGravityBlackHole.linearVelocity = Vector3.zero;
            }
            
            // Called on every stay step, so the player stays slowed while any matching entity is
            // being pulled.
            NotificationBubbleManager.Instance.BlackHole(true);
        }
    }
}
