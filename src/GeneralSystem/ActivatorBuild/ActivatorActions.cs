/*
 * Passes an ActivatorTrigger's enter event on as a SendMessage call of methodName on this
 * GameObject, so every component here that has that method runs it.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ActivatorBuild
{
    public class ActivatorActions : MonoBehaviour
    {
        [SerializeField] private ActivatorTrigger activatorTrigger;
        [SerializeField] private string methodName = "Active";

        /// <summary>
        /// Listens on the trigger while this component is enabled.
        /// </summary>
        private void OnEnable()
        {
            activatorTrigger.TriggerEnter += TriggerActivator;
        }

        private void OnDisable()
        {
            activatorTrigger.TriggerEnter -= TriggerActivator;
        }

        private void TriggerActivator()
        {
            // SendMessage reaches only this GameObject's components, not its children;
            // DontRequireReceiver means that when no receiver exists, nothing happens and no error
            // is raised.
            SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
