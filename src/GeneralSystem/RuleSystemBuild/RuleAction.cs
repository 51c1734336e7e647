/*
 * Toggles a completion marker object: StartRule hides it and RuleComplete shows it.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.RuleSystemBuild
{
    public class RuleAction : MonoBehaviour
    {
        public GameObject ruleCompleteGameObject;
        
        public void StartRule()
        {
            ruleCompleteGameObject.SetActive(false);
        }

        public void RuleComplete()
        {
            ruleCompleteGameObject.SetActive(true);
        }
    }
}
