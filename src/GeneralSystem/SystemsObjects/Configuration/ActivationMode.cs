using System;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SystemsObjects.Configuration
{
    /// <summary>
    /// Reports when a collider with tagActivator enters or leaves this trigger. Objects with other
    /// tags are ignored.
    /// </summary>
    public class ActivationMode : MonoBehaviour
    {
        [SerializeField] [TagSelector]
        private string tagActivator;

        /// <summary>
        /// Public delegates, so subscribers add and remove handlers with += and -=.
        /// </summary>
        public Action OnEnterWithActivator;
        public Action OnExitWithActivator;
        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag(tagActivator))
            {
                OnEnterWithActivator?.Invoke();
            }
        
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.CompareTag(tagActivator))
            {
                OnExitWithActivator?.Invoke();
            }
        }
    }

    // ReSharper disable InconsistentNaming
    /// <summary>
    /// Activations Mode Option: this mode is for to check options of configuration to script Activation Mode
    /// </summary>
    public enum ActivationModeOption
    {
        /// <summary>
        /// What decides whether an object is active.
        /// </summary>
        ByMeshRenderer, ByTriggerArea,
        ByMixerMode , Disable
    }
}
