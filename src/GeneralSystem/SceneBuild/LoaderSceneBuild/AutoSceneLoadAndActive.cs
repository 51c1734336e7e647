using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.LoaderSceneBuild
{
    public class AutoSceneLoadAndActive : MonoBehaviour
    {
        public ScenePartialLoad elementsScene;
        /// <summary>
        /// This fires once per enable, because the component disables itself. It must be re-enabled
        /// to load again.
        /// </summary>
        private void OnEnable()
        {
            // Load and enter the addressable scene
            elementsScene.EnterBoundary();
            
            // Disable this component
            enabled = false;
        }
    }
}
