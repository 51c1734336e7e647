/*
 * Trigger volume that raises TriggerEnter and TriggerExit for colliders that match either a tag in
 * activatorEntities or a layer in layerActive. Listeners such as ActivatorActions subscribe to
 * these events.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ActivatorBuild
{
    public class ActivatorTrigger : MonoBehaviour
    {
        [SerializeField] private LayerMask layerActive;
        [SerializeField, TagSelector] private string[] activatorEntities;
        
        public Action TriggerEnter;
        public Action TriggerExit;

        private void OnTriggerEnter(Collider other)
        {
            // The tag is tested first and the layer only if the tag fails, so a collider that
            // matches both raises the event only once.
            if(Helpers.VerifiedString(activatorEntities,other.tag))
            {
                TriggerEnter?.Invoke();
            }else if (Helpers.ValidateLayerMaskForObject(layerActive, other.gameObject))
            {
                TriggerEnter?.Invoke();
            }
        }
        
        private void OnTriggerExit(Collider other)
        {
            if(Helpers.VerifiedString(activatorEntities, other.tag))
            {
                TriggerExit?.Invoke();
            }else if (Helpers.ValidateLayerMaskForObject(layerActive, other.gameObject))
            {
                TriggerExit?.Invoke();
            }
        }
    }
}
