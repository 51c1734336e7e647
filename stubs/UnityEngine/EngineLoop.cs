// Stand-in only (no Unity counterpart): the engine's player loop, which the host and the tests drive.
// Step(seconds) runs one frame in Unity's order: advance Time; finish pending AsyncOperations (scene loads); on the
// first frame OnApplicationFocus(true) (the player starts with focus); Start for newly enabled scripts; FixedUpdate
// (as many fixed steps as the scaled time allows); Update; posted async continuations; coroutines and
// Invoke/InvokeRepeating; the Tweens event (DOTween stand-in); LateUpdate; WaitForEndOfFrame coroutines; queued and
// delayed Destroy. Run(seconds, frame) repeats Step; Reset() destroys every object and clears scenes, Time and the
// loop's queues. Application.Quit() sends OnApplicationFocus(false), then OnApplicationQuit, to the scripts.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const double Epsilon = 1e-5;

        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> StartQueue = new List<MonoBehaviour>();
        private static readonly List<Invocation> Invokes = new List<Invocation>();
        private static readonly List<(Object obj, double at)> Destroys = new List<(Object, double)>();
        private static readonly List<AsyncOperation> Operations = new List<AsyncOperation>();
        internal static readonly SynchronizationContext Context = new LoopContext();
        private static double _fixedAccumulator;
        private static bool? _hasFocus; // null until the first frame

        // True inside Step until the end-of-frame phase starts (a WaitForEndOfFrame then resumes this frame).
        internal static bool BeforeEndOfFrame;

        static EngineLoop()
        {
            Application.quitting += SendApplicationQuit;
        }

        // The DOTween stand-in advances its tweens here, after Update and coroutines, before LateUpdate.
        public static event Action Tweens;

        public static void Run(float seconds, float frame = 1f / 60f)
        {
            double remaining = seconds;
            while (remaining > 1e-7)
            {
                float dt = (float)Math.Min(frame, remaining);
                Step(dt);
                remaining -= dt;
            }
        }

        public static void Step(float seconds)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Context);
            try
            {
                Time.Advance(seconds);
                BeforeEndOfFrame = true;

                foreach (AsyncOperation op in Operations.ToArray())
                {
                    if (op.TryComplete()) Operations.Remove(op);
                }

                if (_hasFocus == null) SendApplicationFocus(true);
                RunStarts();

                _fixedAccumulator += Time.deltaTimeRaw;
                while (Time.fixedDeltaTime > 0f && _fixedAccumulator + Epsilon >= Time.fixedDeltaTime)
                {
                    _fixedAccumulator -= Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    try
                    {
                        CallAll(m => m.FixedUpdate);
                    }
                    finally
                    {
                        Time.inFixedStep = false;
                    }
                }

                CallAll(m => m.Update);
                ((LoopContext)Context).RunPending();
                CoroutineRunner.Run(false);
                FireInvokes();

                try
                {
                    Tweens?.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }

                CallAll(m => m.LateUpdate);
                BeforeEndOfFrame = false;
                CoroutineRunner.Run(true);
                ProcessDestroys();
            }
            finally
            {
                BeforeEndOfFrame = false;
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        public static void Reset()
        {
            SceneManager.ResetAll();
            DG.Tweening.DOTween.KillAll();
            Behaviours.Clear();
            StartQueue.Clear();
            Invokes.Clear();
            Destroys.Clear();
            Operations.Clear();
            CoroutineRunner.Clear();
            GameObject.ClearLifecycleState();
            ((LoopContext)Context).Clear();
            Time.Reset();
            Input.Reset();
            _fixedAccumulator = 0;
            _hasFocus = null;
            BeforeEndOfFrame = false;
        }

        // ---- used by the other engine types ----

        internal static void Register(MonoBehaviour mb) => Behaviours.Add(mb);

        internal static void QueueStart(MonoBehaviour mb) => StartQueue.Add(mb);

        internal static void QueueDestroy(Object obj, float delay) => Destroys.Add((obj, Time.timeD + delay));

        internal static void AddOperation(AsyncOperation op) => Operations.Add(op);

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate) =>
            Invokes.Add(new Invocation { Owner = owner, Method = method, At = Time.timeD + time, Rate = repeatRate });

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (Invocation inv in Invokes)
            {
                if (ReferenceEquals(inv.Owner, owner) && (method == null || inv.Method == method)) inv.Cancelled = true;
            }
        }

        private static void RunStarts()
        {
            for (int guard = 0; StartQueue.Count > 0 && guard < 1000; guard++)
            {
                MonoBehaviour[] batch = StartQueue.ToArray();
                StartQueue.Clear();
                foreach (MonoBehaviour mb in batch) mb.RunStart();
            }
        }

        // Scripts added during this pass are not called (they have not had their Start yet).
        private static void CallAll(Func<MonoBehaviour.Messages, MethodInfo> pick)
        {
            int count = Behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = Behaviours[i];
                if (mb.destroyed || !mb.started || !mb.enabledState) continue;
                MethodInfo m = pick(mb.Msg);
                if (m != null) MonoBehaviour.Call(m, mb);
            }
        }

        private static void FireInvokes()
        {
            foreach (Invocation inv in Invokes.ToArray())
            {
                while (!inv.Cancelled && Time.timeD + Epsilon >= inv.At)
                {
                    if (Object.IsNull(inv.Owner))
                    {
                        inv.Cancelled = true;
                        break;
                    }
                    MethodInfo m = MonoBehaviour.FindMethod(inv.Owner.GetType(), inv.Method, false);
                    if (m == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.Method +
                                       " couldn't be called.");
                        inv.Cancelled = true;
                        break;
                    }
                    if (inv.Rate < 0f) inv.Cancelled = true;
                    else inv.At += inv.Rate;
                    MonoBehaviour.Call(m, inv.Owner);
                }
            }
            Invokes.RemoveAll(i => i.Cancelled);
        }

        private static void ProcessDestroys()
        {
            if (Destroys.Count > 0)
            {
                var due = new List<Object>();
                Destroys.RemoveAll(d =>
                {
                    if (Time.timeD + Epsilon < d.at) return false;
                    due.Add(d.obj);
                    return true;
                });
                foreach (Object obj in due) Object.DestroyNow(obj);
            }
            Behaviours.RemoveAll(m => m.destroyed);
        }

        private static void SendApplicationFocus(bool hasFocus)
        {
            _hasFocus = hasFocus;
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                MethodInfo m = MonoBehaviour.FindMethod(mb.GetType(), "OnApplicationFocus", true);
                if (!mb.destroyed && mb.awoken && m?.GetParameters().Length == 1)
                    MonoBehaviour.Call(m, mb, new object[] { hasFocus });
            }
        }

        private static void SendApplicationQuit()
        {
            if (_hasFocus == true) SendApplicationFocus(false);
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken) MonoBehaviour.Call(mb.Msg.OnApplicationQuit, mb);
            }
        }

        private sealed class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public double At;
            public float Rate;
            public bool Cancelled;
        }

        // Like the engine's own synchronization context: async continuations posted during a frame (and exceptions
        // of async void script methods) run on the loop's thread in the next Update phase; exceptions are logged.
        private sealed class LoopContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback, object)> _queue =
                new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => _queue.Enqueue((d, state));

            public override void Send(SendOrPostCallback d, object state) => d(state);

            public override SynchronizationContext CreateCopy() => this;

            internal void RunPending()
            {
                for (int n = _queue.Count; n > 0 && _queue.TryDequeue(out var item); n--)
                {
                    try
                    {
                        item.Item1(item.Item2);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }

            internal void Clear() => _queue.Clear();
        }
    }
}
