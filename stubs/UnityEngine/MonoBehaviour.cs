// Stand-in for Unity's MonoBehaviour (engine core module): the script lifecycle (Awake, OnEnable, Start, FixedUpdate,
// Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit — found by name through reflection, private or public,
// and called by the frame loop in EngineLoop.cs), coroutines, Invoke/InvokeRepeating/CancelInvoke and SendMessage.
// An exception thrown by a script message is logged through Debug.LogException, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledState; // OnEnable ran and OnDisable has not
        internal bool started;
        private Messages _messages;

        internal Messages Msg => _messages ??= Messages.For(GetType());

        // ---- lifecycle ----

        // Brings the script in line with its object's active state and its enabled flag.
        internal void Refresh()
        {
            if (destroyed || go == null || GameObject.QueueIfSuspended(go)) return;
            bool active = go.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Call(Msg.Awake, this);
                if (destroyed) return;
                active = go.activeInHierarchy;
            }
            bool shouldEnable = active && awoken && enabledRaw;
            if (shouldEnable && !enabledState)
            {
                enabledState = true;
                if (!started) EngineLoop.QueueStart(this);
                Call(Msg.OnEnable, this);
            }
            else if (!shouldEnable && enabledState)
            {
                enabledState = false;
                Call(Msg.OnDisable, this);
            }
            if (!go.activeInHierarchy) CoroutineRunner.StopAll(this);
        }

        internal void RunStart()
        {
            if (started || destroyed || !enabledState) return;
            started = true;
            object result = Call(Msg.Start, this);
            if (result is IEnumerator routine && !destroyed) StartCoroutine(routine);
        }

        internal void DisableForDestroy()
        {
            if (!enabledState) return;
            enabledState = false;
            Call(Msg.OnDisable, this);
        }

        // OnDisable/OnDestroy and the end of its coroutines and invokes; the caller marks it destroyed.
        internal void Teardown()
        {
            DisableForDestroy();
            CoroutineRunner.StopAll(this);
            EngineLoop.CancelInvokes(this, null);
            if (awoken) Call(Msg.OnDestroy, this);
            awoken = false;
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(GetType(), methodName, value != null);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return StartCoroutine(routine, methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return CoroutineRunner.Start(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.Owner, this)) CoroutineRunner.Stop(routine);
        }

        // Stops the coroutines that were started with this method name.
        public void StopCoroutine(string methodName) =>
            CoroutineRunner.StopMatching(this, c => c.MethodName == methodName);

        public void StopAllCoroutines() => CoroutineRunner.StopAll(this);

        // ---- invokes (scaled time) ----

        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // A repeat rate of zero or below throws in this stub. Unity throws only for a rate
            // above zero up to 0.00001, and with a rate of exactly zero it calls the method once.
            if (repeatRate <= 0f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName) => EngineLoop.CancelInvokes(this, methodName);

        // ---- reflection helpers ----

        private static readonly Dictionary<(Type, string, bool), MethodInfo> MethodCache =
            new Dictionary<(Type, string, bool), MethodInfo>();

        private static bool IsEngineBase(Type t) =>
            t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) ||
            t == typeof(ScriptableObject) || t == typeof(object);

        // Finds an instance method by name on the script's class or its bases (private ones too). With withArg,
        // a one-parameter method is preferred, else a parameterless one.
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            lock (MethodCache)
            {
                if (MethodCache.TryGetValue(key, out var cached)) return cached;
                MethodInfo best = null, other = null;
                for (Type t = type; t != null && !IsEngineBase(t) && best == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public |
                                                          BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition) continue;
                        int n = m.GetParameters().Length;
                        if (n == (withArg ? 1 : 0)) { best = m; break; }
                        if (n <= 1 && other == null) other = m;
                    }
                }
                return MethodCache[key] = best ?? other;
            }
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            MethodInfo mi = FindMethod(type, name, false);
            return mi != null && mi.GetParameters().Length == 0 ? mi : null;
        }

        // Calls a script message; a thrown exception is logged (the frame loop goes on) and null is returned.
        internal static object Call(MethodInfo m, object target, object[] args = null)
        {
            if (m == null) return null;
            if (args == null && m.GetParameters().Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
            }
            // Scripts run under the loop's synchronization context (async void methods and awaits come back to it).
            SynchronizationContext previous = SynchronizationContext.Current;
            if (previous != EngineLoop.Context) SynchronizationContext.SetSynchronizationContext(EngineLoop.Context);
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            finally
            {
                if (previous != EngineLoop.Context) SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        internal sealed class Messages
        {
            private static readonly Dictionary<Type, Messages> Cache = new Dictionary<Type, Messages>();

            public MethodInfo Awake, OnEnable, OnDisable, Start, FixedUpdate, Update, LateUpdate, OnDestroy,
                OnApplicationQuit;

            public static Messages For(Type type)
            {
                lock (Cache)
                {
                    if (Cache.TryGetValue(type, out var m)) return m;
                    MethodInfo Find(string name) => FindMessage(type, name);
                    return Cache[type] = new Messages
                    {
                        Awake = Find("Awake"), OnEnable = Find("OnEnable"), OnDisable = Find("OnDisable"),
                        Start = Find("Start"), FixedUpdate = Find("FixedUpdate"), Update = Find("Update"),
                        LateUpdate = Find("LateUpdate"), OnDestroy = Find("OnDestroy"),
                        OnApplicationQuit = Find("OnApplicationQuit")
                    };
                }
            }
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
