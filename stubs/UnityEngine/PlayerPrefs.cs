// Stand-in for Unity's PlayerPrefs (UnityEngine core module): int, float and string preferences kept in the JSON file
// "PlayerPrefs.json" in Application.persistentDataPath. The file is read on first use and again whenever the data folder
// changes; every change is written back at once.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";

        /// <summary>
        /// Any thread may call in through this lock, unlike Unity, whose PlayerPrefs throws when
        /// called off the main thread.
        /// </summary>
        private static readonly object Gate = new object();
        private static string _loadedFrom;
        private static Store _store = new Store();

        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        public static void SetInt(string key, int value) => Change(s =>
        {
            Remove(s, key);
            s.ints[key] = value;
        });

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue)
        {
            lock (Gate)
                return Current().ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value) => Change(s =>
        {
            Remove(s, key);
            s.floats[key] = value;
        });

        public static float GetFloat(string key, float defaultValue)
        {
            lock (Gate)
                return Current().floats.TryGetValue(key, out float value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) => Change(s =>
        {
            Remove(s, key);
            s.strings[key] = value;
        });

        public static string GetString(string key, string defaultValue)
        {
            lock (Gate)
                return Current().strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        /// <summary>
        /// Save here only rewrites the file that every Set has already written; Unity keeps changes
        /// in memory and writes them to disk on Save or when the application quits.
        /// </summary>
        public static void Save()
        {
            lock (Gate)
                Write(Current());
        }

        private static void Change(System.Action<Store> change)
        {
            lock (Gate)
            {
                Store s = Current();
                change(s);
                Write(s);
            }
        }

        private static void Remove(Store s, string key)
        {
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        // The store of the current data folder, read from its file when the folder changed since the last read.
        private static Store Current()
        {
            string path = FilePath;
            if (_loadedFrom != path)
            {
                _store = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store()
                    : new Store();
                _loadedFrom = path;
            }
            return _store;
        }

        private static void Write(Store s)
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(s, Formatting.Indented));
        }
    }
}
