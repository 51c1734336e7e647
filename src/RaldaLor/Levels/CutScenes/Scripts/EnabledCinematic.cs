/*
 * Shows objectToInteract while this component is enabled, either at once or after timeToEnable
 * seconds when useDelay is set, and hides it again on disable. Awake hides it first, so it starts
 * hidden whatever its state in the scene.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Levels.CutScenes.Scripts
{
    public class EnabledCinematic : MonoBehaviour
    {
        public bool useDelay;
        
        /// <summary>
        /// Range limits the inspector value to between 0.01 and 20 seconds.
        /// </summary>
        [ConditionalProperty("useDelay")][Range(0.01f, 20f)]
        public float timeToEnable;

        public GameObject objectToInteract;

        private void Awake()
        {
            objectToInteract.SetActive(false);
        }

        void OnEnable()
        {
            if (useDelay)
            {
                // OnDisable cancels a pending delayed Execute, so it cannot show the object after
                // this has been disabled.
                Invoke(nameof(Execute), timeToEnable);
            }
            else
            {
                Execute();
            }
        }

        private void OnDisable()
        {
            CancelInvoke(nameof(Execute));
            objectToInteract.SetActive(false);
        }

        void Execute()
        {
            objectToInteract.SetActive(true);
        }
    }
}
