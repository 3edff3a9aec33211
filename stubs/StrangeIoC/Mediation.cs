// Stand-in for StrangeIoC mediation (strange.extensions.mediation): View, Mediator and the view-to-mediator bindings.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.framework.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
    public interface IView
    {
        bool requiresContext { get; set; }
        bool registeredWithContext { get; set; }
        bool autoRegisterWithContext { get; }
    }

    public interface IMediationBinding : IBinding
    {
        IMediationBinding To<T>();
        IMediationBinding To(Type mediatorType);
    }

    public interface IMediationBinder
    {
        IMediationBinding Bind<T>();
        IMediationBinding Bind(Type viewType);
        void Unbind<T>();
    }
}

namespace strange.extensions.mediation.impl
{
    using strange.extensions.mediation.api;

    public enum BubbleType { Add, Remove, Enable, Disable }

    /// <summary>
    /// A MonoBehaviour that registers with a context: in Awake it looks for a ContextView on its own object and then on
    /// its parents (else the first context); Start tries again if that failed; OnDestroy unregisters it.
    /// </summary>
    public class View : MonoBehaviour, IView
    {
        /// <summary>Unity field: set false to keep the view from registering by itself.</summary>
        public bool registerWithContext = true;

        public bool requiresContext { get; set; }
        public bool registeredWithContext { get; set; }
        public virtual bool autoRegisterWithContext { get { return registerWithContext; } set { registerWithContext = value; } }

        internal IContext registeredContext;

        protected virtual void Awake()
        {
            if (autoRegisterWithContext && !registeredWithContext) bubbleToContext(this, BubbleType.Add, false);
        }

        protected virtual void Start()
        {
            if (autoRegisterWithContext && !registeredWithContext) bubbleToContext(this, BubbleType.Add, true);
        }

        protected virtual void OnEnable()
        {
            if (registeredWithContext) bubbleToContext(this, BubbleType.Enable, false);
        }

        protected virtual void OnDisable()
        {
            if (registeredWithContext) bubbleToContext(this, BubbleType.Disable, false);
        }

        protected virtual void OnDestroy()
        {
            if (registeredWithContext) bubbleToContext(this, BubbleType.Remove, false);
        }

        /// <summary>Hands the view to its context: Add registers it (injection, then mediators), the others notify its mediators.</summary>
        protected virtual void bubbleToContext(MonoBehaviour view, BubbleType type, bool finalTry)
        {
            Context.Bubble(view, type, finalTry);
        }
    }

    /// <summary>A MonoBehaviour the context adds next to a view; it gets the view and the bindings injected, then OnRegister.</summary>
    public class Mediator : MonoBehaviour
    {
        public GameObject contextView { get; set; }

        public virtual void PreRegister() { }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
        public virtual void OnEnabled() { }
        public virtual void OnDisabled() { }
    }

    public class MediationBinding : IMediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        internal MediationBinding(Type viewType) { key = viewType; }

        public object key { get; private set; }
        public object name { get { return null; } }

        public IMediationBinding To<T>() { return To(typeof(T)); }

        public IMediationBinding To(Type mediatorType)
        {
            if (!mediators.Contains(mediatorType)) mediators.Add(mediatorType);
            return this;
        }
    }

    public class MediationBinder : IMediationBinder
    {
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        public IMediationBinding Bind<T>() { return Bind(typeof(T)); }

        public IMediationBinding Bind(Type viewType)
        {
            MediationBinding b;
            if (!bindings.TryGetValue(viewType, out b))
            {
                b = new MediationBinding(viewType);
                bindings[viewType] = b;
            }
            return b;
        }

        public void Unbind<T>() { bindings.Remove(typeof(T)); }

        /// <summary>Mediator types for a view: those bound to its class or to one of its base classes.</summary>
        internal List<Type> MediatorsFor(Type viewType)
        {
            var list = new List<Type>();
            for (var t = viewType; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MediationBinding b;
                if (bindings.TryGetValue(t, out b))
                    foreach (var m in b.mediators) if (!list.Contains(m)) list.Add(m);
            }
            return list;
        }
    }
}
