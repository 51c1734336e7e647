// Stand-in for the Addressables package (UnityEngine.AddressableAssets): Addressables (LoadAssetAsync, Release,
// InstantiateAsync, ReleaseInstance, LoadSceneAsync, UnloadSceneAsync, LoadResourceLocationsAsync) and
// AssetReference. There is no content catalog: a key resolves only when the host or a test registered it with the
// stand-in-only RegisterAsset(key, asset) or RegisterScene(key, sceneName); the scene's content comes from the
// stand-in SceneManager's RegisterSceneBuilder. Scenes load through SceneManager.LoadSceneAsync, instances through
// Object.Instantiate. Handles complete on the next EngineLoop.Step (a scene load: when its AsyncOperation finishes);
// an unknown key fails the handle (the exception is logged, Result stays default) instead of inventing content.
// An AssetReference key resolves through its RuntimeKey (the asset GUID); a registered scene's address is its name.
using System;
using System.Collections.Generic;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.AddressableAssets
{
    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(object key, Type type)
            : base($"No Location found for Key={key}, Type={type?.Name}")
        {
        }
    }

    public static class Addressables
    {
        private static readonly Dictionary<object, Object> Assets = new Dictionary<object, Object>();
        private static readonly Dictionary<object, string> Scenes = new Dictionary<object, string>();
        private static readonly HashSet<GameObject> Instances = new HashSet<GameObject>();

        /// <summary>Stand-in only: the asset (e.g. a prefab) that this key (an address, a GUID or an AssetReference) loads.</summary>
        public static void RegisterAsset(object key, Object asset)
        {
            Assets[Evaluate(key)] = asset;
        }

        /// <summary>Stand-in only: the scene (by SceneManager name) that this key loads.</summary>
        public static void RegisterScene(object key, string sceneName)
        {
            Scenes[Evaluate(key)] = sceneName;
        }

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            var operation = new Operation<TObject>();
            NextStep(() =>
            {
                if (Assets.TryGetValue(Evaluate(key), out Object asset) && asset is TObject typed && asset != null)
                    operation.Succeed(typed);
                else
                    operation.Fail(new InvalidKeyException(Evaluate(key), typeof(TObject)));
            });
            return new AsyncOperationHandle<TObject>(operation);
        }

        /// <summary>Releases a load handle: it becomes invalid (the package frees the asset once no handle holds it).</summary>
        public static void Release<TObject>(AsyncOperationHandle<TObject> handle)
        {
            if (!handle.IsValid()) throw new Exception("Attempting to use an invalid operation handle");
            handle.Operation.Released = true;
        }

        /// <summary>Loads the registered prefab and instantiates a copy of it; the copy is tracked for ReleaseInstance.</summary>
        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null,
            bool instantiateInWorldSpace = false)
        {
            var operation = new Operation<GameObject>();
            NextStep(() =>
            {
                if (!(Assets.TryGetValue(Evaluate(key), out Object asset) && asset is GameObject prefab && prefab != null))
                {
                    operation.Fail(new InvalidKeyException(Evaluate(key), typeof(GameObject)));
                    return;
                }
                GameObject instance = Object.Instantiate(prefab, parent, instantiateInWorldSpace);
                Instances.Add(instance);
                operation.Succeed(instance);
            });
            return new AsyncOperationHandle<GameObject>(operation);
        }

        /// <summary>Destroys an instance made by InstantiateAsync and returns true; any other object is left alone (false).</summary>
        public static bool ReleaseInstance(GameObject instance)
        {
            if (ReferenceEquals(instance, null) || !Instances.Remove(instance)) return false;
            Object.Destroy(instance);
            return true;
        }

        /// <summary>
        /// Loads the registered scene through SceneManager. With activateOnLoad false the scene is held back before
        /// activation: the handle completes on the next Step and SceneInstance.ActivateAsync finishes the load.
        /// </summary>
        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key,
            LoadSceneMode loadMode = LoadSceneMode.Single, bool activateOnLoad = true, int priority = 100)
        {
            var operation = new Operation<SceneInstance>();
            if (!Scenes.TryGetValue(Evaluate(key), out string sceneName))
            {
                NextStep(() => operation.Fail(new InvalidKeyException(Evaluate(key), typeof(SceneInstance))));
                return new AsyncOperationHandle<SceneInstance>(operation);
            }

            AsyncOperation load = SceneManager.LoadSceneAsync(sceneName, loadMode);
            load.allowSceneActivation = activateOnLoad;
            var instance = new SceneInstance(new SceneLoad(sceneName, load));
            if (activateOnLoad)
                load.completed += _ => operation.Succeed(instance);
            else
                NextStep(() => operation.Succeed(instance));
            return new AsyncOperationHandle<SceneInstance>(operation);
        }

        /// <summary>
        /// Unloads the scene of a LoadSceneAsync handle through SceneManager (a scene still held before activation
        /// finishes loading first) and, with autoReleaseHandle, releases the load handle once unloaded.
        /// </summary>
        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(AsyncOperationHandle<SceneInstance> handle,
            bool autoReleaseHandle = true)
        {
            SceneInstance instance = handle.Result;
            SceneLoad load = instance.Load;
            var operation = new Operation<SceneInstance>();

            void Unload()
            {
                AsyncOperation unload;
                try
                {
                    unload = SceneManager.UnloadSceneAsync(instance.Scene);
                }
                catch (Exception e)
                {
                    operation.Fail(e);
                    return;
                }
                if (unload == null)
                {
                    operation.Fail(new Exception("Unloading scene " + load.SceneName + " failed"));
                    return;
                }
                unload.completed += _ =>
                {
                    if (autoReleaseHandle && handle.Operation != null) handle.Operation.Released = true;
                    operation.Succeed(instance);
                };
            }

            if (load.Operation.isDone)
            {
                Unload();
            }
            else
            {
                load.Operation.allowSceneActivation = true;
                load.Operation.completed += _ => Unload();
            }
            return new AsyncOperationHandle<SceneInstance>(operation);
        }

        /// <summary>The locations registered for the key: one for a registered scene or asset, none for an unknown key.</summary>
        public static AsyncOperationHandle<IList<IResourceLocation>> LoadResourceLocationsAsync(object key, Type type = null)
        {
            var operation = new Operation<IList<IResourceLocation>>();
            NextStep(() =>
            {
                var locations = new List<IResourceLocation>();
                object runtimeKey = Evaluate(key);
                if (Scenes.TryGetValue(runtimeKey, out string sceneName))
                    locations.Add(new ResourceLocation(sceneName));
                else if (Assets.TryGetValue(runtimeKey, out Object asset) && (type == null || type.IsInstanceOfType(asset)))
                    locations.Add(new ResourceLocation(runtimeKey as string ?? asset.name));
                operation.Succeed(locations);
            });
            return new AsyncOperationHandle<IList<IResourceLocation>>(operation);
        }

        // Runs the work at the start of the next EngineLoop.Step (as an engine AsyncOperation does).
        internal static void NextStep(Action work)
        {
            new AsyncOperation(work);
        }

        private static object Evaluate(object key) => key is AssetReference reference ? reference.RuntimeKey : key;
    }
}
