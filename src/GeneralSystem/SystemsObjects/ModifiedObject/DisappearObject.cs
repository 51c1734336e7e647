/*
 * Hides an object by turning off its assigned renderer and collider, either on a repeating timer
 * or after a delay following a collision. In ByTime mode, Start launches WaitToDisappear, which
 * calls ActionDisappear after timeInDisappear seconds. ActionDisappear toggles visibility and
 * restarts the wait, so the object keeps switching off and on. In either mode, a collision with an
 * object tagged tagWithInteraction starts its own coroutine that hides the object after
 * waitToDisappear seconds.
 */
using System;
using System.Collections;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.ModifiedObject
{
    public class DisappearObject : MonoBehaviour
    {
        [Header("General Configuration")]
        [SerializeField] private DisappearMode disappearMode;
        
        [Header("Configuration With Time")]
        [SerializeField] [Range(0.1f, 20)] private float timeInDisappear;
        
        [Header("Configuration With Interaction")]
        [SerializeField] [TagSelector] private string tagWithInteraction;
        [SerializeField] [Range(0.1f, 20)] private float waitToDisappear;

        [SerializeField] private Renderer meshObject;
        [SerializeField] private Collider bodyCollider;

        /// <summary>
        /// True while the timer has the object hidden, and flipped on each ActionDisappear call.
        /// Example: with timeInDisappear at 2, the object hides at 2 s, reappears at 4 s and hides
        /// again at 6 s.
        /// </summary>
        private bool _isDisappear;
        private Renderer _mRenderer;

        private void Start()
        {
            _mRenderer = GetComponent<Renderer>();
            if (_mRenderer == null)
                _mRenderer = gameObject.GetComponentInChildren<MeshRenderer>();
            switch (disappearMode)
            {
                case DisappearMode.ByTime:
                    StartCoroutine(WaitToDisappear());
                    break;
                case DisappearMode.ByInteraction:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The tag check runs whatever disappearMode is set. Once bodyCollider is disabled, no
        /// further collisions arrive from it until it is enabled again.
        /// </summary>
        private void OnCollisionEnter(Collision other)
        {
            if (other.gameObject.CompareTag(tagWithInteraction))
            {
                DisappearObjectActionWithInteraction();
            }
        }
        
        private IEnumerator WaitToDisappear()
        {
            yield return new WaitForSeconds(timeInDisappear);
            ActionDisappear();
        }

        private void ActionDisappear()
        {
            if (!_isDisappear)
            {
                _isDisappear = !_isDisappear;
                meshObject.enabled = false;
                bodyCollider.enabled = false;
                StartCoroutine(WaitToDisappear());
            }
            else
            {
                _isDisappear = !_isDisappear;
                meshObject.enabled = true;
                bodyCollider.enabled = true;
                StartCoroutine(WaitToDisappear());
            }
        }
        private void DisappearObjectActionWithInteraction()
        {
            StartCoroutine(CollisionWithEntityCoroutine());
        }
        private IEnumerator CollisionWithEntityCoroutine()
        {
            yield return new WaitForSeconds(waitToDisappear); 
            meshObject.enabled = false;
            bodyCollider.enabled = false;
        }
    }
}
