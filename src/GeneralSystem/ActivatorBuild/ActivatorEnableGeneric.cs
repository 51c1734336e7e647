/*
 * Calls ExecuteFeeling on feelInteractionEnter with true when a collider whose tag is in
 * activatorEntities enters this trigger, and with false when it leaves.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ActivatorBuild
{
    public class ActivatorEnableGeneric : MonoBehaviour
    {
        [SerializeField,TagSelector] private string[] activatorEntities;
        [SerializeField] private InteractionFeelLite feelInteractionEnter;
        
        private void OnTriggerEnter(Collider other)
        {
            // Only the tag is checked here; layers play no part.
            if (Helpers.VerifiedString(activatorEntities,other.tag))
            {
                feelInteractionEnter.ExecuteFeeling(true);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if(Helpers.VerifiedString(activatorEntities,other.tag))
            {
                feelInteractionEnter.ExecuteFeeling(false);
            }
        }
    }
}
