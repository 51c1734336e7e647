using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace RaldaLor.Scripts.UtilsBuild
{
    /// <summary>
    /// Keeps the first live instance of each singleton type. Called right after "Instance = this":
    /// when another live instance of the type already holds the slot, the newcomer is reported and
    /// the reference is set back to the first one.
    /// </summary>
    public static class SingletonChecker
    {
        private static readonly Dictionary<Type, Object> Instances = new Dictionary<Type, Object>();

        public static void CheckSingleton<T>(ref T instance) where T : Object
        {
            // A destroyed instance compares equal to null, so its slot is free again.
            if (Instances.TryGetValue(typeof(T), out var current) && current != null && current != instance)
            {
                GameLog.LogError(CodeLog.Error505, instance);
                instance = (T)current;
                return;
            }

            Instances[typeof(T)] = instance;
        }
    }
}
