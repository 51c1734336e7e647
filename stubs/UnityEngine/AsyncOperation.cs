// Stand-in for Unity's AsyncOperation (engine core module): an operation (a scene load or unload) that finishes on
// the next EngineLoop.Step — isDone, allowSceneActivation (false holds it back), the completed event —
// and that can be awaited (GetAwaiter) or yielded from a coroutine.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly Action _work;
        private Action<AsyncOperation> _completed;
        private readonly List<Action> _continuations = new List<Action>();

        internal AsyncOperation(Action work)
        {
            _work = work;
            EngineLoop.AddOperation(this);
        }

        public bool isDone { get; private set; }

        public bool allowSceneActivation { get; set; } = true;

        // A handler added after the operation finished is called at once.
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value?.Invoke(this);
                else _completed += value;
            }
            remove => _completed -= value;
        }

        public Awaiter GetAwaiter() => new Awaiter(this);

        // Called by the frame loop; false while activation is held back.
        internal bool TryComplete()
        {
            if (!allowSceneActivation) return false;
            try
            {
                _work?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            isDone = true;
            Action<AsyncOperation> handlers = _completed;
            _completed = null;
            Run(() => handlers?.Invoke(this));
            foreach (Action continuation in _continuations.ToArray()) Run(continuation);
            _continuations.Clear();
            return true;
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public readonly struct Awaiter : INotifyCompletion
        {
            private readonly AsyncOperation _operation;

            internal Awaiter(AsyncOperation operation)
            {
                _operation = operation;
            }

            public bool IsCompleted => _operation.isDone;

            public void OnCompleted(Action continuation)
            {
                if (_operation.isDone) continuation();
                else _operation._continuations.Add(continuation);
            }

            public void GetResult()
            {
            }
        }
    }
}
