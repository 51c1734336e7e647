// Stand-in for the Addressables package's UnityEngine.ResourceManagement.AsyncOperations: AsyncOperationHandle<T>
// (Result, Task, IsDone, IsValid, the Completed event) and AsyncOperationStatus.
// A handle is a struct over a shared operation; the default handle is invalid, and a released one becomes invalid.
// Operations are finished by the Addressables stand-in on a later EngineLoop.Step; Completed then fires, and a
// handler added after completion is called on the next Step, as the package defers it to its next update.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.AddressableAssets;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus
    {
        None,
        Succeeded,
        Failed
    }

    internal sealed class Operation<T>
    {
        private readonly TaskCompletionSource<T> _task = new TaskCompletionSource<T>();
        private readonly List<Action<AsyncOperationHandle<T>>> _completed = new List<Action<AsyncOperationHandle<T>>>();

        public T Result;
        public AsyncOperationStatus Status = AsyncOperationStatus.None;
        public bool Released;

        public bool IsDone => Status != AsyncOperationStatus.None;

        public Task<T> Task => _task.Task;

        public void Succeed(T result)
        {
            Result = result;
            Finish(AsyncOperationStatus.Succeeded);
        }

        /// <summary>Fails the operation; the package logs the exception, and the Task still completes (with default).</summary>
        public void Fail(Exception exception)
        {
            Debug.LogException(exception);
            Finish(AsyncOperationStatus.Failed);
        }

        private void Finish(AsyncOperationStatus status)
        {
            Status = status;
            var handle = new AsyncOperationHandle<T>(this);
            Action<AsyncOperationHandle<T>>[] handlers = _completed.ToArray();
            _completed.Clear();
            foreach (Action<AsyncOperationHandle<T>> handler in handlers) Invoke(handler, handle);
            _task.TrySetResult(Result);
        }

        public void AddCompleted(Action<AsyncOperationHandle<T>> handler)
        {
            if (handler == null) return;
            if (!IsDone)
            {
                _completed.Add(handler);
                return;
            }
            var handle = new AsyncOperationHandle<T>(this);
            Addressables.NextStep(() => Invoke(handler, handle));
        }

        public void RemoveCompleted(Action<AsyncOperationHandle<T>> handler) => _completed.Remove(handler);

        private static void Invoke(Action<AsyncOperationHandle<T>> handler, AsyncOperationHandle<T> handle)
        {
            try
            {
                handler(handle);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public struct AsyncOperationHandle<TObject>
    {
        private readonly Operation<TObject> _operation;

        internal AsyncOperationHandle(Operation<TObject> operation)
        {
            _operation = operation;
        }

        internal Operation<TObject> Operation => _operation;

        public bool IsValid() => _operation != null && !_operation.Released;

        public bool IsDone => Op.IsDone;

        public TObject Result => Op.Result;

        /// <summary>Completes with Result once the operation is done (also when it failed).</summary>
        public Task<TObject> Task => Op.Task;

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add => Op.AddCompleted(value);
            remove => Op.RemoveCompleted(value);
        }

        private Operation<TObject> Op =>
            IsValid() ? _operation : throw new Exception("Attempting to use an invalid operation handle");
    }
}
