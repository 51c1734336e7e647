// Stand-in for the Addressables package's UnityEngine.ResourceManagement.ResourceProviders.SceneInstance: the result
// of an Addressables scene load — its Scene, and ActivateAsync to let a scene loaded with activateOnLoad = false
// finish loading (through the stand-in SceneManager's AsyncOperation).
using UnityEngine.SceneManagement;

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    /// <summary>One scene load started through Addressables, shared by every copy of its SceneInstance.</summary>
    internal sealed class SceneLoad
    {
        public SceneLoad(string sceneName, AsyncOperation operation)
        {
            SceneName = sceneName;
            Operation = operation;
            // The scene exists once the load has run (looked up by name: one loaded scene of each name is assumed).
            operation.completed += _ => Scene = SceneManager.GetSceneByName(sceneName);
        }

        public string SceneName { get; }

        public AsyncOperation Operation { get; }

        public Scene Scene { get; private set; }
    }

    public struct SceneInstance
    {
        private readonly SceneLoad _load;

        internal SceneInstance(SceneLoad load)
        {
            _load = load;
        }

        internal SceneLoad Load => _load;

        /// <summary>The loaded scene; until the load has finished (activation) it is not a valid, loaded scene.</summary>
        public Scene Scene => _load?.Scene ?? default;

        public AsyncOperation ActivateAsync()
        {
            _load.Operation.allowSceneActivation = true;
            return _load.Operation;
        }
    }
}
