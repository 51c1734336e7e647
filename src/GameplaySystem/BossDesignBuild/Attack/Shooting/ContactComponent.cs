/*
 * Reacts to both collisions and trigger entries with two independent checks: the other object's
 * layer against layerMaskContact, and its tag against tagsContact. Each match records the layer or
 * tag in a public field and fires its own feedback, so one object can set off both.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.Attack.Shooting
{
    public class ContactComponent : MonoBehaviour
    {
        [SerializeField] private LayerMask layerMaskContact;
        [SerializeField] private InteractionFeelMinimal feelMinimalLayer;
        /// <summary>
        /// Layer of the most recent object that matched layerMaskContact. It is assigned before the
        /// layer feedback fires and keeps its value until the next match.
        /// </summary>
        [HideInInspector]public LayerMask contactLayer;
        
        [TagSelector]
        [SerializeField] private string[] tagsContact;
        [SerializeField] private InteractionFeelMinimal feelMinimalTag;
        /// <summary>
        /// Tag of the most recent object whose tag is in tagsContact, assigned before the tag
        /// feedback fires.
        /// </summary>
        [HideInInspector]public string contactTag;

        private void OnCollisionEnter(Collision other)
        {
            if (Helpers.ValidateLayerMaskForObject(layerMaskContact, other.gameObject))
            {
                contactLayer = other.gameObject.layer;
                feelMinimalLayer.ExecuteFeeling(true);
            }

            if (Helpers.VerifiedString(tagsContact, other.gameObject.tag))
            {
                Debug.Log(other.gameObject.tag);
                contactTag =  other.gameObject.tag;
                feelMinimalTag.ExecuteFeeling(true);
            }
        }
        
        /// <summary>
        /// Repeats OnCollisionEnter's two checks, so the component works whether its collider is a
        /// trigger or not.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (Helpers.ValidateLayerMaskForObject(layerMaskContact, other.gameObject))
            {
                contactLayer = other.gameObject.layer;

                feelMinimalLayer.ExecuteFeeling(true);
            }
            
            if (Helpers.VerifiedString(tagsContact, other.gameObject.tag))
            {
                Debug.Log(other.gameObject.tag);
                contactTag =  other.gameObject.tag;
                feelMinimalTag.ExecuteFeeling(true);
            }
        }
    }
}
