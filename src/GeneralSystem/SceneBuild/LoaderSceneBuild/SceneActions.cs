using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.LoaderSceneBuild
{
    /// <summary>
    /// Trigger zone that passes its ActionTriggerScene to whoever subscribed, which is
    /// ScenePartialLoad. It fires either on enable or on the first matching trigger entry.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    [ExecuteInEditMode]
    public class SceneActions : MonoBehaviour
    {
        //Configurations

        [SerializeField, TagSelector] private string[] interactionsObjects;
        [SerializeField] private ActionTriggerScene actionTriggerScene;
        [SerializeField] private MoveActiveScene modeActive;
        /// <summary>
        /// Set after firing so the action runs only once. ScenePartialLoad clears it after an
        /// unload when reloading is allowed.
        /// </summary>
        [HideInInspector] public bool isTakeTrigger = false;

        //Auto scene connect with scenePartialLoad
        public System.Action<ActionTriggerScene> OnTriggerWhenScene;
        private void OnEnable()
        {
            // Enabled before ScenePartialLoad subscribes (or in the editor, because of
            // ExecuteInEditMode) there is no subscriber: nothing is sent or marked as taken, and
            // Start sends it once a loader enabled in the same load has subscribed.
            if(modeActive != MoveActiveScene.Enabled || OnTriggerWhenScene == null)
                return;

            OnTriggerWhenScene(actionTriggerScene);
            isTakeTrigger = true;
        }

        private void Start()
        {
            if(!isTakeTrigger)
                OnEnable();
        }

        private void OnTriggerEnter(Collider other)
        {
            if(isTakeTrigger == true)
                return;

            if(modeActive != MoveActiveScene.Trigger)
                return;
            
            // Other objects are filtered by Helpers.VerifiedString against the tags in
            // interactionsObjects.
            if(!Helpers.VerifiedString(interactionsObjects, other.tag))
                return;
            
            OnTriggerWhenScene(actionTriggerScene);
            
            isTakeTrigger = true;
        }
    }
}
