// Stand-in for UnityEngine.Events: the UnityAction delegates and UnityEvent, whose run-time listeners
// are added, removed and invoked in order.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Run-time listeners are not serialized, so the copy that Instantiate makes of an event starts
        // without them: they are kept beside the event, not in a field of it.
        private static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> listeners = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        private List<Delegate> Calls => listeners.GetValue(this, _ => new List<Delegate>());
        protected void Add(Delegate call) { if (call != null) Calls.Add(call); }
        protected void Remove(Delegate call) => Calls.RemoveAll(c => c.Equals(call));
        // Listeners added or removed while the event runs count from the next Invoke.
        protected Delegate[] Snapshot() => Calls.ToArray();
        public void RemoveAllListeners() => Calls.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { foreach (UnityAction call in Snapshot()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Snapshot()) call(arg0); }
    }
}
