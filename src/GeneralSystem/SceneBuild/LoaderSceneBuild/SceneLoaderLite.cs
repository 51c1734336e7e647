/*
 * Starts a Unity scene load by name and can unload another scene first. It runs on enable when
 * autoLoad is set, or through EspecialLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.LoaderSceneBuild
{
    public class SceneLoaderLite : MonoBehaviour
    {
        public string nameScene;
        [SerializeField] private bool autoLoad;
        [SerializeField] private LoadSceneMode modeLoad;
        [SerializeField] private bool unloadSceneCondition;
        public string nameSceneUnload;

        /// <summary>
        /// Lets only one load start per enable; OnEnable clears it, so disabling and re-enabling
        /// allows another.
        /// </summary>
        private bool block;

        void OnEnable()
        {
            block = false;
            
            if(autoLoad == true)
                Action();
        }

        void Action()
        {
            if(block == true)
                return;
            block = true;
            
            if(unloadSceneCondition == true)
                SceneManager.UnloadSceneAsync(nameSceneUnload);
        
            // An empty name skips the load and leaves just the unload.
            if(nameScene != "")
                SceneManager.LoadSceneAsync(nameScene, modeLoad);
        }
        
        //Only execute by the Hand
        public void EspecialLoad()
        {
            // Shares the block flag with Action, but skips both the unload and the empty-name
            // check.
            if(block == true)
                return;

            block = true;
            SceneManager.LoadSceneAsync(nameScene, modeLoad);
        }
    }
}
