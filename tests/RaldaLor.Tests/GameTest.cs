using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RaldaLor.Tests
{
    /// <summary>
    /// Base of every test: a fresh engine (no objects, scenes or time) and a data folder of its own.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataFolder;

        protected GameTest()
        {
            EngineLoop.Reset();
            DataFolder = Path.Combine(Path.GetTempPath(), "raldalor-tests", Guid.NewGuid().ToString("N"));
            Application.SetDataFolder(DataFolder);
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }

        /// <summary>Sets a serialized field, as a scene or prefab file would.</summary>
        public static T Set<T>(T target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info == null) continue;
                info.SetValue(target, value);
                return target;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Get(object target, string field)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info != null) return info.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>
        /// A GameObject holding a new component of type T; setup runs before its Awake and OnEnable, as a
        /// scene file's field values would.
        /// </summary>
        public static T Make<T>(Action<T> setup = null) where T : Component
        {
            var gameObject = new GameObject(typeof(T).Name);
            gameObject.SetActive(false);
            var component = gameObject.AddComponent<T>();
            setup?.Invoke(component);
            gameObject.SetActive(true);
            return component;
        }
    }
}
