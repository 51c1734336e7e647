/*
 * Loads an addressable scene additively without activating it, activates it and makes it the
 * active scene, and later unloads it. The SceneActions in sceneActionList drive these three steps
 * through their OnTriggerWhenScene event, which maps Load, Active and UnloadAndDeactivate to them;
 * the subscriptions last only while this component is enabled. A load switches LoadingManager's
 * loading state on and tells GameManagerShip to begin loading. Activation ends by starting the
 * game and switching the loading state off. After an unload the triggers are re-armed, or this
 * object is destroyed when reloading is off.
 */
using System;
using System.Threading.Tasks;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.SceneBuild.Loading;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;
using AsyncOperation = UnityEngine.AsyncOperation;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.LoaderSceneBuild
{
    public class ScenePartialLoad : MonoBehaviour
    {
        [SerializeField] public AssetReference sceneAssetReference;
        /// <summary>
        /// When false, the object destroys itself after its scene unloads instead of re-arming its
        /// triggers.
        /// </summary>
        [SerializeField] private bool canReloaded = true;
        [SerializeField]
        private TypePartialScene typePartialScene;
        [ConditionalHide("typePartialScene", 0)]
        public SceneActions[] sceneActionList;
        public bool useBackground = true;
        
        //Blocks a second activation while one is running
        private bool _isBlock;
        
        /// <summary>
        /// Holds the handle from the last load; it is a default, invalid handle until EnterBoundary
        /// first runs, and EnterScene and ExitBoundary both read it.
        /// </summary>
        AsyncOperationHandle<SceneInstance> _sceneHandle;

        /// <summary>
        /// Passed to ExitBoundary so that unload completion runs UnloadSceneIsComplete; it is wired
        /// and unwired along with the event subscriptions.
        /// </summary>
        private Action _sceneUnloadComplete;

        void OnEnable()
        {
            foreach (var actionClass in sceneActionList)
            {
                actionClass.OnTriggerWhenScene += OnTriggerWithSceneSpot;
            }
            _sceneUnloadComplete += UnloadSceneIsComplete;
        }

        void OnDisable()
        {
            foreach (var actionClass in sceneActionList)
            {
                actionClass.OnTriggerWhenScene -= OnTriggerWithSceneSpot;
            }
            _sceneUnloadComplete -= UnloadSceneIsComplete;
        }

        void UnloadSceneIsComplete()
        {

            // Clearing isTakeTrigger lets each SceneAction fire again on its next trigger or
            // enable.
            if (canReloaded)
            {
                foreach (var actionClass in sceneActionList)
                {
                    actionClass.isTakeTrigger = false;
                }
                    
                return;
            }
            Destroy(gameObject);
        }

        private void OnTriggerWithSceneSpot(ActionTriggerScene action)
        {
            switch (action)
            {
                case ActionTriggerScene.Load:
                    // A trigger-driven load also activates the scene as soon as it finishes.
                    EnterBoundary(true);
                    break;
                case ActionTriggerScene.Active:
                    EnterScene();
                    break;
                case ActionTriggerScene.UnloadAndDeactivate:
                    ExitBoundary(_sceneUnloadComplete);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(action), action, null);
            }
        }

        public async Task EnterBoundary(bool autoEnter = true)
        {
            // A valid, finished handle means the scene is already loaded, so nothing is repeated.
            if (_sceneHandle.IsValid() && _sceneHandle.IsDone) return;

            LoadingManager.Instance.StateLoading(true);
            
            GameManagerShip.Instance.LoadingGame();
            
            // The false argument keeps the loaded scene inactive until ActivateAsync runs in
            // EnterScene.
            _sceneHandle = Addressables.LoadSceneAsync(sceneAssetReference, LoadSceneMode.Additive, false);
            await _sceneHandle.Task;
            if(autoEnter)
                AutoEnterScene();
        }

        void AutoEnterScene()
        {
            EnterScene();
        }
        
        private async Task EnterScene()
        {
            // The flag is set before the await and cleared in StartGameOnComplete, after the scene
            // is active and the game has started.
            if(_isBlock)
                return;
                
            _isBlock = true;
            
            // Result is the SceneInstance from the finished load, so EnterScene needs
            // EnterBoundary to have completed first.
            await _sceneHandle.Result.ActivateAsync();
            SceneManager.SetActiveScene(_sceneHandle.Result.Scene);

            StartGameOnComplete();
        }
        
        void StartGameOnComplete()
        {
            GameManagerShip.Instance.StartGame();
            LoadingManager.Instance.StateLoading(false);
            _isBlock = false;
        }

        private void ExitBoundary(Action cleanupCallback = null)
        {
            // The warning only logs; the unload goes ahead either way.
            if(!_sceneHandle.Result.Scene.isLoaded)
                GameLog.LogWarning("The Scene is loaded but, is never active!!!");
            
            AsyncOperationHandle<SceneInstance> handle = Addressables.UnloadSceneAsync(_sceneHandle);
            // With no callback, the null-conditional makes completion a no-op.
            handle.Completed += _ => cleanupCallback?.Invoke();
        }
    }
}
