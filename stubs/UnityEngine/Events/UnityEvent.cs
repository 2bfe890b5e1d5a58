// Stand-in for the Unity engine (UnityEngine.Events: UnityEvent, UnityEvent<T0..T1>, UnityAction): plain; runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // Listeners are not copied when an object is cloned (as in the engine, only persistent calls
    // set in the editor would be, and there are none here).
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> m_Calls;

        internal List<Delegate> Calls { get { if (m_Calls == null) m_Calls = new List<Delegate>(); return m_Calls; } }

        protected void Add(Delegate call) { if (call != null) Calls.Add(call); }

        protected void Remove(Delegate call)
        {
            if (call == null) return;
            int i = Calls.LastIndexOf(call);
            if (i >= 0) Calls.RemoveAt(i);
        }

        // A snapshot: listeners added or removed during Invoke take effect the next time.
        protected Delegate[] Snapshot() { return Calls.ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void Invoke() { foreach (Delegate d in Snapshot()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1); }
    }
}
