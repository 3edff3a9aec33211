// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvents that really call their listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Mimics Unity's listener events: delegate types, and events that copy their persistent and
    /// runtime lists on each Invoke, call a matching UnityAction directly, a parameterless one
    /// without arguments, and any other delegate through DynamicInvoke.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    // Persistent listeners (the editor's wiring) are called first, then runtime listeners (AddListener), each in the
    // order added. RemoveAllListeners and RemoveListener touch only runtime listeners, as in Unity. A persistent
    // listener may be a UnityAction (a method without arguments) or a delegate taking the event's arguments.
    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>
        /// Persistent listeners are not serialized here, unlike Unity's serialized persistent
        /// calls, so serializing the event drops them; the lazy getters below recreate either list
        /// if deserialization leaves it null.
        /// </summary>
        [NonSerialized] private List<Delegate> m_Persistent = new List<Delegate>();
        [NonSerialized] private List<Delegate> m_Runtime = new List<Delegate>();

        private List<Delegate> Persistent => m_Persistent ?? (m_Persistent = new List<Delegate>());
        private List<Delegate> Runtime => m_Runtime ?? (m_Runtime = new List<Delegate>());

        // For the engine (spec wiring): adds an editor-style listener that RemoveAllListeners keeps.
        internal void AddPersistentListener(Delegate call)
        {
            if (call != null) Persistent.Add(call);
        }

        public int GetPersistentEventCount() => Persistent.Count;

        public void RemoveAllListeners() => Runtime.Clear();

        protected void AddCall(Delegate call)
        {
            if (call != null) Runtime.Add(call);
        }

        protected void RemoveCall(Delegate call)
        {
            if (call != null) Runtime.RemoveAll(d => d.Equals(call));
        }

        // A snapshot, so listeners may add or remove listeners while the event runs.
        protected Delegate[] Calls()
        {
            var all = new Delegate[Persistent.Count + Runtime.Count];
            Persistent.CopyTo(all, 0);
            Runtime.CopyTo(all, Persistent.Count);
            return all;
        }

        public override string ToString() => base.ToString() + " " + GetType().FullName;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }

        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);

        public void Invoke()
        {
            foreach (Delegate d in Calls())
                if (d is UnityAction a) a();
                else d.DynamicInvoke();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Calls())
                if (d is UnityAction<T0> a) a(arg0);
                else if (d is UnityAction a0) a0();
                else d.DynamicInvoke(arg0);
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1> call) => RemoveCall(call);

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in Calls())
                if (d is UnityAction<T0, T1> a) a(arg0, arg1);
                else if (d is UnityAction a0) a0();
                else d.DynamicInvoke(arg0, arg1);
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => RemoveCall(call);

        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (Delegate d in Calls())
                if (d is UnityAction<T0, T1, T2> a) a(arg0, arg1, arg2);
                else if (d is UnityAction a0) a0();
                else d.DynamicInvoke(arg0, arg1, arg2);
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) => RemoveCall(call);

        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3)
        {
            foreach (Delegate d in Calls())
                if (d is UnityAction<T0, T1, T2, T3> a) a(arg0, arg1, arg2, arg3);
                else if (d is UnityAction a0) a0();
                else d.DynamicInvoke(arg0, arg1, arg2, arg3);
        }
    }
}
