// Stand-in for StrangeIoC signals (strange.extensions.signal.impl): listener lists that really dispatch.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// Shared listener bookkeeping: a listener added twice is kept once; once-listeners are dropped after the
    /// dispatch that calls them; a dispatch calls the listeners present when it starts, in the order they were added.
    /// </summary>
    public abstract class BaseSignal
    {
        private readonly List<Delegate> listeners = new List<Delegate>();
        private readonly List<Delegate> onceListeners = new List<Delegate>();

        protected void Add(Delegate callback)
        {
            if (callback != null && !listeners.Contains(callback)) listeners.Add(callback);
        }

        protected void AddOnceListener(Delegate callback)
        {
            if (callback != null && !onceListeners.Contains(callback)) onceListeners.Add(callback);
        }

        protected void Remove(Delegate callback)
        {
            listeners.Remove(callback);
            onceListeners.Remove(callback);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
            onceListeners.Clear();
        }

        /// <summary>The listeners for one dispatch; the once-listeners among them are removed here.</summary>
        protected Delegate[] TakeForDispatch()
        {
            var all = new List<Delegate>(listeners);
            all.AddRange(onceListeners);
            onceListeners.Clear();
            return all.ToArray();
        }

        public abstract List<Type> GetTypes();
    }

    public class Signal : BaseSignal
    {
        public void AddListener(Action callback) { Add(callback); }
        public void AddOnce(Action callback) { AddOnceListener(callback); }
        public void RemoveListener(Action callback) { Remove(callback); }

        public void Dispatch()
        {
            foreach (var d in TakeForDispatch()) ((Action)d)();
        }

        public override List<Type> GetTypes() { return new List<Type>(); }
    }

    public class Signal<T> : BaseSignal
    {
        public void AddListener(Action<T> callback) { Add(callback); }
        public void AddOnce(Action<T> callback) { AddOnceListener(callback); }
        public void RemoveListener(Action<T> callback) { Remove(callback); }

        public void Dispatch(T type1)
        {
            foreach (var d in TakeForDispatch()) ((Action<T>)d)(type1);
        }

        public override List<Type> GetTypes() { return new List<Type> { typeof(T) }; }
    }

    public class Signal<T, U> : BaseSignal
    {
        public void AddListener(Action<T, U> callback) { Add(callback); }
        public void AddOnce(Action<T, U> callback) { AddOnceListener(callback); }
        public void RemoveListener(Action<T, U> callback) { Remove(callback); }

        public void Dispatch(T type1, U type2)
        {
            foreach (var d in TakeForDispatch()) ((Action<T, U>)d)(type1, type2);
        }

        public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U) }; }
    }

    public class Signal<T, U, V> : BaseSignal
    {
        public void AddListener(Action<T, U, V> callback) { Add(callback); }
        public void AddOnce(Action<T, U, V> callback) { AddOnceListener(callback); }
        public void RemoveListener(Action<T, U, V> callback) { Remove(callback); }

        public void Dispatch(T type1, U type2, V type3)
        {
            foreach (var d in TakeForDispatch()) ((Action<T, U, V>)d)(type1, type2, type3);
        }

        public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U), typeof(V) }; }
    }
}
