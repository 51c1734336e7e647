/*
 * On enable, loads a scene by name and can make it active, then can unload another scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using RaldaLor.Scripts.UtilsBuild;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild
{
    public class SceneLoader : MonoBehaviour
    {
        [SerializeField] private string nameScene;
        [SerializeField] private bool activeScene = true;
        [SerializeField] private bool autoLoad;
        [SerializeField] private LoadSceneMode modeLoad;
        [SerializeField] private bool unloadSceneCondition;
        [SerializeField, ConditionalProperty("unloadSceneCondition")] private string nameSceneUnload;

        /// <summary>
        /// async void means the awaited load finishes after OnEnable returns; the empty catch drops
        /// any exception from the load, activation or unload.
        /// </summary>
        private async void OnEnable()
        {
            try
            {
                if (autoLoad)
                {
                    await SceneManager.LoadSceneAsync(nameScene, modeLoad);
                    // The scene is looked up by name only after the await, once the load has
                    // completed.
                    if (activeScene)
                        SceneManager.SetActiveScene(SceneManager.GetSceneByName(nameScene));
                }

                // The unload runs even when autoLoad is off, and after the load when both are on.
                if (unloadSceneCondition)
                    SceneManager.UnloadSceneAsync(nameSceneUnload);
            }
            catch (Exception)
            {
            }
        }
    }
}
