// Stand-in for Unity's UnityEngine.SceneManagement (engine core module): SceneManager, Scene, LoadSceneMode.
// A scene holds the root GameObjects created while it is active (or while its builder runs). Loading (on the next
// EngineLoop.Step) creates the scene and runs its registered builder with script activation held until the builder
// is done, as a scene file's objects wake only once all are loaded; a name with no builder loads an empty scene.
// Single mode unloads (destroys) the other loaded scenes first.
// Stand-in only: RegisterSceneBuilder(name, build). Before any load there is one scene, "Untitled".
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    internal sealed class SceneData
    {
        public string name;
        public int handle;
        public bool isLoaded;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public struct Scene
    {
        private readonly int _handle;

        internal Scene(SceneData data)
        {
            _handle = data?.handle ?? 0;
        }

        internal SceneData Data => SceneManager.Find(_handle);

        public string name => Data?.name;

        public bool isLoaded => Data != null && Data.isLoaded;

        public bool IsValid() => Data != null;

        public GameObject[] GetRootGameObjects() => Data?.roots.ToArray() ?? new GameObject[0];
    }

    public static class SceneManager
    {
        private static readonly Dictionary<int, SceneData> All = new Dictionary<int, SceneData>();
        private static readonly List<SceneData> Loaded = new List<SceneData>();
        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static SceneData _active, _target;
        private static int _nextHandle;

        // Stand-in only: what loading the scene called sceneName creates (its objects, components, field values).
        public static void RegisterSceneBuilder(string sceneName, Action build)
        {
            Builders[sceneName] = build;
        }

        public static Scene GetActiveScene() => new Scene(Active);

        public static bool SetActiveScene(Scene scene)
        {
            SceneData data = scene.Data;
            if (data == null || !data.isLoaded) return false;
            _active = data;
            return true;
        }

        public static Scene GetSceneByName(string name) => new Scene(Loaded.Find(s => s.name == name));

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadSceneAsync(sceneName, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            new AsyncOperation(() => Load(sceneName, mode));

        public static AsyncOperation UnloadSceneAsync(string sceneName) =>
            UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            SceneData data = scene.Data;
            if (data == null || !data.isLoaded || !Loaded.Contains(data))
                throw new ArgumentException("Scene to unload is invalid");
            if (Loaded.Count == 1)
            {
                Debug.LogWarning("Unloading the last loaded scene " + data.name + " is not supported.");
                return null;
            }
            return new AsyncOperation(() => Unload(data));
        }

        // ---- engine side ----

        internal static SceneData Find(int handle) => All.TryGetValue(handle, out var data) ? data : null;

        private static SceneData Active
        {
            get
            {
                if (_active == null)
                {
                    _active = Create("Untitled");
                    _active.isLoaded = true;
                    Loaded.Add(_active);
                }
                return _active;
            }
        }

        private static SceneData Create(string name)
        {
            var data = new SceneData { name = name, handle = ++_nextHandle };
            All[data.handle] = data;
            return data;
        }

        // The root objects of every loaded scene (for the Physics queries).
        internal static List<GameObject> LoadedRoots()
        {
            var roots = new List<GameObject>();
            foreach (SceneData scene in Loaded) roots.AddRange(scene.roots);
            return roots;
        }

        // A new root object goes to the scene being built, else to the active scene.
        internal static void AddRoot(GameObject go, SceneData scene = null)
        {
            scene = scene != null && All.ContainsKey(scene.handle) && (scene.isLoaded || scene == _target)
                ? scene
                : _target ?? Active;
            go.sceneData = scene;
            scene.roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.sceneData?.roots.Remove(go);
            go.sceneData = null;
        }

        private static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in Loaded.ToArray()) Unload(old);
            }
            SceneData scene = Create(sceneName);
            Loaded.Add(scene);
            if (mode == LoadSceneMode.Single) _active = scene;

            SceneData previousTarget = _target;
            _target = scene;
            using (GameObject.SuspendLifecycle())
            {
                try
                {
                    if (Builders.TryGetValue(sceneName, out Action build)) build?.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                finally
                {
                    _target = previousTarget;
                    scene.isLoaded = true;
                }
            }
        }

        private static void Unload(SceneData scene)
        {
            foreach (GameObject root in scene.roots.ToArray()) Object.DestroyImmediate(root);
            scene.roots.Clear();
            scene.isLoaded = false;
            Loaded.Remove(scene);
            if (_active == scene) _active = Loaded.Count > 0 ? Loaded[0] : null;
        }

        // Used by EngineLoop.Reset: destroys every object and forgets every scene and builder.
        internal static void ResetAll()
        {
            foreach (SceneData scene in Loaded.ToArray())
            {
                foreach (GameObject root in scene.roots.ToArray()) Object.DestroyImmediate(root);
            }
            All.Clear();
            Loaded.Clear();
            Builders.Clear();
            _active = _target = null;
        }
    }
}
