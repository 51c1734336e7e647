/*
 * Wraps Addressables loading, instantiating, destroying and releasing of GameObject assets, each
 * with a mode that acts at once, staggers the work over a configured total time, or defers it to a
 * scene load. Load handles go back to the caller, who passes them in again to create instances and
 * later to unload. The component itself keeps only the created instances and a queue of hidden
 * objects waiting for WhenSceneSingleIsLoading. Staggered creation and unloading run as coroutines
 * on this component.
 */
using System.Collections;
using System.Collections.Generic;
using RaldaLor.Scripts.UtilsBuild;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    public class AssetManagerLifeCycle:MonoBehaviour
    {
        public static AssetManagerLifeCycle Instance { get; set; }
        public List<AsyncOperationHandle<GameObject>> assetsOperation;

        /// <summary>
        /// Shared across calls: every created instance, including nulls from invalid handles, is
        /// appended here, and nothing here removes them.
        /// </summary>
        public List<GameObject> objectsCreate = new List<GameObject>();
        /// <summary>
        /// Objects hidden by the WithSceneUnload destroy mode wait here until
        /// WhenSceneSingleIsLoading destroys them.
        /// </summary>
        public List<GameObject> _listObjectToDownloadWhenSceneIsLoading;

        private void Awake()
        {
            // The last Awake to run wins.
            Instance = this;
        }

        public static AsyncOperationHandle<GameObject> LoadAssetOperation(AssetReference assetToLoad,AsyncOperationHandle<GameObject> assetInMemory)
        {
            // A valid handle means the asset is already loaded. The default handle returned
            // instead reports IsValid false, and no second load starts.
            if (assetInMemory.IsValid())
            {
                GameLog.LogWarning("Asset is already loaded!");
                return new AsyncOperationHandle<GameObject>();
            }
            return Addressables.LoadAssetAsync<GameObject>(assetToLoad);
        }

        public static GameObject CreateAssetOperation(AsyncOperationHandle<GameObject> objectToCreate,[CanBeNull] OptionsAssets optionsAssets)
        {
            // Invalid or default handles give null instead of an instance.
            if (!objectToCreate.IsValid())
            {
                return null;
            }
            // Instances spawn at the world origin with identity rotation and no parent.
            return Instantiate(objectToCreate.Result, Vector3.zero, Quaternion.identity);
        }

        public List<GameObject> CreateAssetsOperation(List<AsyncOperationHandle<GameObject>> objectsToCreate, SpawnOptionsAssets spawnOptionsAssets)
        {
            // Auto, Trigger and WithSceneLoad all instantiate every handle immediately; only
            // Progressive spreads the work over time.
            switch (spawnOptionsAssets)
            {
                case SpawnOptionsAssets.Auto:
                    foreach (var handle in objectsToCreate)
                    {
                        objectsCreate.Add(CreateAssetOperation(handle,null));
                    }
                    break;
                case SpawnOptionsAssets.Trigger:
                    foreach (var handle in objectsToCreate)
                    {
                        objectsCreate.Add(CreateAssetOperation(handle,null));
                    }
                    
                    break;
                case SpawnOptionsAssets.Progressive:
                    // Each handle waits one slice longer than the one before: with 4 handles the
                    // waits are 1, 2, 3 and 4 slices, so the first object does not appear at zero
                    // and the last appears at the full configured time.
                    float timeToCreate = GameConfiguration.TimeToSpawnAssets / objectsToCreate.Count;
                    float basetimeToCreate = 0f;
                    foreach (var handle in objectsToCreate)
                    {
                        StartCoroutine(CreateProgressive(handle, basetimeToCreate + timeToCreate));
                        basetimeToCreate = basetimeToCreate + timeToCreate;
                    }
                    break;
                case SpawnOptionsAssets.WithSceneLoad:
                    foreach (var handle in objectsToCreate)
                    {
                        objectsCreate.Add(CreateAssetOperation(handle,null));
                    }
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(spawnOptionsAssets), spawnOptionsAssets, null);
            }
            // The whole accumulated list is returned. Progressive instances are added only when
            // their coroutines fire, so they are not yet in this result.
            return objectsCreate;
        }

        IEnumerator CreateProgressive(AsyncOperationHandle<GameObject> objectToCreate,float timeToCreate)
        {
            // Waits this handle's own offset, then instantiates and records the object the same
            // way the immediate modes do.
            yield return new WaitForSeconds(timeToCreate);
            objectsCreate.Add(CreateAssetOperation(objectToCreate,null));
        }

        public void DestroyInQueue(List<GameObject> objectsToDestroy,DestroyOptionsAssets destroyOptionsAssets)
        {
            switch (destroyOptionsAssets)
            {
                case DestroyOptionsAssets.Immediate:
                    foreach (var objectToDestroy in objectsToDestroy)
                    {
                        Destroy(objectToDestroy);
                    }
                    break;
                case DestroyOptionsAssets.Progressive:
                    // Objects are hidden at once and destroyed one slice apart; with 3 objects the
                    // destroys fall at 1, 2 and 3 slices.
                    float timeToDestroy = GameConfiguration.TimeToDestroyAssets / objectsToDestroy.Count;
                    float timeToDestroyBase = 0f;
                    
                    foreach (var objectToDestroy in objectsToDestroy)
                    {
                        objectToDestroy.gameObject.SetActive(false);
                        Destroy(objectToDestroy, timeToDestroyBase + timeToDestroy);
                        timeToDestroyBase = timeToDestroyBase + timeToDestroy;
                    }
                    break;
                case DestroyOptionsAssets.WithSceneUnload:
                    foreach (var objectToDestroy in objectsToDestroy)
                    {
                        // Hidden rather than destroyed here, these objects stay alive until
                        // WhenSceneSingleIsLoading runs.
                        _listObjectToDownloadWhenSceneIsLoading.Add(objectToDestroy);
                        objectToDestroy.gameObject.SetActive(false);
                    }
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(destroyOptionsAssets), destroyOptionsAssets, null);
            }
          
        }
        
        public AsyncOperationHandle<GameObject> UnloadAssetOperation(AssetReference assetToUnload,AsyncOperationHandle<GameObject> assetInMemory,OptionsAssets unloadOptionsAssets)
        {
            if (assetInMemory.IsValid())
            {
                // Only the Immediate and Progressive unload modes act; any other mode leaves the
                // handle loaded.
                if (unloadOptionsAssets.unloadOptionsAssets == UnloadOptionsAssets.Immediate)
                {
                    Addressables.Release(assetInMemory);
                }
                if (unloadOptionsAssets.unloadOptionsAssets == UnloadOptionsAssets.Progressive)
                {
                    // The base offset is zero, so the release happens exactly the configured
                    // unload time later.
                    float timeToUnload = GameConfiguration.TimeToUnloadAssets;
                    float baseTimeToUnload = 0f;
                    StartCoroutine(UnloadAssetProgressive(assetToUnload,assetInMemory , baseTimeToUnload + timeToUnload));
                }
                
            }
            else
            {
                GameLog.LogWarning("There arent asset to unload");
            }
            // Always returns a default handle, even while a Progressive release is still pending;
            // storing it over the old handle makes IsValid report false.
            return new AsyncOperationHandle<GameObject>();
        }

        /// <summary>
        /// timeToUnload is the delay before the load handle is released.
        /// </summary>
        IEnumerator UnloadAssetProgressive(AssetReference assetToUnload,AsyncOperationHandle<GameObject> assetInMemory,float timeToUnload)
        {
            // WaitForSeconds uses scaled time, so a timeScale of zero holds the release back.
            yield return new WaitForSeconds(timeToUnload);
            Addressables.Release(assetInMemory);
        }

        public void UnloadAssetsOperation(List<AssetReference> assetsToUnload,List<AsyncOperationHandle<GameObject>> assetsInMemory,OptionsAssets unloadOptionsAssets)
        {
            // The lists are paired by index: element i of assetsInMemory goes with element i of
            // assetsToUnload, so Progressive mode needs assetsToUnload to be at least as long.
            float baseTimeToUnload = 0f;
            
            for (int i = 0; i < assetsInMemory.Count; i++)
            {
                if (assetsInMemory[i].IsValid())
                {
                    if (unloadOptionsAssets.unloadOptionsAssets == UnloadOptionsAssets.Immediate)
                    {
                        Addressables.Release(assetsInMemory[i]);
                    }
                    if (unloadOptionsAssets.unloadOptionsAssets == UnloadOptionsAssets.Progressive)
                    {
                        // The slice divides by the reference count, but only valid handles advance
                        // the offset: with 4 references and only handles 0 and 2 valid, the
                        // releases fall at 1 and 2 slices.
                        float timeToUnload = GameConfiguration.TimeToUnloadAssets / assetsToUnload.Count;
                        StartCoroutine(UnloadAssetProgressive(assetsToUnload[i],assetsInMemory[i] , baseTimeToUnload + timeToUnload));
                        baseTimeToUnload = baseTimeToUnload + timeToUnload;
                    }
                    
                }
            }
        }

        public void WhenSceneSingleIsLoading()
        {
            if(_listObjectToDownloadWhenSceneIsLoading.Count<=0)
                return;

            foreach (var objectToDestroy in _listObjectToDownloadWhenSceneIsLoading)
            {
                Destroy(objectToDestroy);
            }
            // Clearing after the loop stops the list from holding destroyed objects into the next
            // scene load.
            _listObjectToDownloadWhenSceneIsLoading.Clear();
        }
    }
}
