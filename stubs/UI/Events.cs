// Stand-in for Unity's UnityEngine.Events (engine core module): UnityAction delegates and UnityEvent /
// UnityEvent<T0> whose runtime listeners really fire on Invoke. Listeners added at run time are not copied by
// Instantiate (as in Unity, only the event object itself is serialized).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<in T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> _calls = new List<Delegate>();

        private List<Delegate> Calls => _calls ?? (_calls = new List<Delegate>());

        protected void Add(Delegate call)
        {
            if (call != null) Calls.Add(call);
        }

        protected void Remove(Delegate call) => Calls.Remove(call);

        // A snapshot, so listeners that add or remove listeners while firing don't disturb this call.
        protected Delegate[] Snapshot() => Calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
