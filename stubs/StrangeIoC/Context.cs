// Stand-in for StrangeIoC contexts (strange.extensions.context): ContextView, Context, CrossContext, MVCSContext.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    [Flags]
    public enum ContextStartupFlags
    {
        AUTOMATIC = 0,
        MANUAL_MAPPING = 1,
        MANUAL_LAUNCH = 2
    }

    public interface IContext
    {
        IContext Start();
        void Launch();
        void AddView(object view);
        void RemoveView(object view);
        void EnableView(object view);
        void DisableView(object view);
        object GetContextView();
        void OnRemove();
    }

    public interface IContextView
    {
        IContext context { get; set; }
    }
}

namespace strange.extensions.context.impl
{
    /// <summary>The MonoBehaviour that owns a context; views under it in the hierarchy register with that context.</summary>
    public class ContextView : MonoBehaviour, IContextView
    {
        public IContext context { get; set; }

        protected virtual void OnDestroy()
        {
            if (context != null) context.OnRemove();
        }
    }

    /// <summary>
    /// A context: Start() maps the bindings (mapBindings) and, unless launch is manual, launches; views that asked to
    /// register before the launch are registered then.
    /// </summary>
    public class Context : IContext
    {
        /// <summary>The first context made while no other lived; views with no ContextView above them use it.</summary>
        public static IContext firstContext;

        private static readonly List<MonoBehaviour> orphanViews = new List<MonoBehaviour>();

        public object contextView { get; set; }
        public bool autoStartup { get; set; }

        private bool started;
        private bool launched;
        private readonly List<MonoBehaviour> pendingViews = new List<MonoBehaviour>();

        public Context()
        {
            autoStartup = true;
            BecomeFirstIfNone();
            addCoreComponents();
        }

        public Context(object view, ContextStartupFlags flags)
        {
            contextView = view;
            autoStartup = (flags & ContextStartupFlags.MANUAL_LAUNCH) != ContextStartupFlags.MANUAL_LAUNCH;
            BecomeFirstIfNone();
            addCoreComponents();
            if ((flags & ContextStartupFlags.MANUAL_MAPPING) != ContextStartupFlags.MANUAL_MAPPING) Start();
        }

        /// <summary>autoMapping true: mapping waits for an explicit Start(), which then launches.</summary>
        public Context(object view, bool autoMapping)
            : this(view, autoMapping ? ContextStartupFlags.MANUAL_MAPPING : ContextStartupFlags.MANUAL_LAUNCH | ContextStartupFlags.MANUAL_MAPPING)
        {
        }

        public Context(object view) : this(view, ContextStartupFlags.AUTOMATIC)
        {
        }

        private void BecomeFirstIfNone()
        {
            var first = firstContext as Context;
            if (first == null || IsGone(first.contextView))
            {
                firstContext = this;
                OnBecameFirst();
            }
            else
            {
                OnJoined(first);
            }
        }

        private static bool IsGone(object view)
        {
            var o = view as UnityEngine.Object;
            return ReferenceEquals(view, null) ? false : (!ReferenceEquals(o, null) && o == null);
        }

        internal virtual void OnBecameFirst() { }
        internal virtual void OnJoined(Context first) { }

        /// <summary>Creates the binders (before mapBindings).</summary>
        protected virtual void addCoreComponents() { }

        /// <summary>Where a context subclass binds its types.</summary>
        protected virtual void mapBindings() { }

        protected virtual void postBindings() { }

        public virtual IContext Start()
        {
            if (started) return this;
            started = true;
            mapBindings();
            postBindings();
            if (autoStartup) Launch();
            return this;
        }

        /// <summary>
        /// Launch only hands the waiting views to AddView and fires no start event or command,
        /// unlike StrangeIoC's MVCSContext, whose Launch dispatches ContextEvent.START.
        /// </summary>
        public virtual void Launch()
        {
            if (launched) return;
            launched = true;
            var waiting = new List<MonoBehaviour>(pendingViews);
            pendingViews.Clear();
            if (firstContext == this)
            {
                waiting.AddRange(orphanViews);
                orphanViews.Clear();
            }
            foreach (var v in waiting)
                if (v != null) AddView(v);
        }

        public object GetContextView() { return contextView; }

        public virtual void AddView(object view)
        {
            var mb = view as MonoBehaviour;
            if (mb == null) return;
            var v = mb as View;
            if (v != null && v.registeredWithContext) return;
            if (!launched)
            {
                AddOnce(pendingViews, mb);
                return;
            }
            if (v != null)
            {
                v.registeredWithContext = true;
                v.registeredContext = this;
            }
            RegisterView(mb);
        }

        public virtual void RemoveView(object view)
        {
            var mb = view as MonoBehaviour;
            RemoveRef(pendingViews, mb);
            var v = mb as View;
            if (v != null)
            {
                v.registeredWithContext = false;
                v.registeredContext = null;
            }
            UnregisterView(mb);
        }

        public virtual void EnableView(object view) { }
        public virtual void DisableView(object view) { }

        /// <summary>Registers a view with a launched context (injection, mediators).</summary>
        protected virtual void RegisterView(MonoBehaviour view) { }
        protected virtual void UnregisterView(MonoBehaviour view) { }

        public virtual void OnRemove()
        {
            if (firstContext == this) firstContext = null;
        }

        /// <summary>What View.bubbleToContext does: find the view's context and hand the view to it.</summary>
        internal static void Bubble(MonoBehaviour view, BubbleType type, bool finalTry)
        {
            if (view == null) return;
            var v = view as View;
            if (type != BubbleType.Add)
            {
                IContext ctx = v != null ? v.registeredContext : FindFor(view);
                if (ctx == null) { if (type == BubbleType.Remove) RemoveRef(orphanViews, view); return; }
                if (type == BubbleType.Remove) ctx.RemoveView(view);
                else if (type == BubbleType.Enable) ctx.EnableView(view);
                else ctx.DisableView(view);
                return;
            }
            var found = FindFor(view);
            if (found == null)
            {
                // A view that finds no context is kept as an orphan until the first context
                // launches, and finalTry is ignored. StrangeIoC's View instead falls back to the
                // first context on its final try and throws a MediationException if a view that
                // requires a context still finds none.
                AddOnce(orphanViews, view);
                return;
            }
            RemoveRef(orphanViews, view);
            found.AddView(view);
        }

        private static void AddOnce(List<MonoBehaviour> list, MonoBehaviour view)
        {
            if (list.FindIndex(x => ReferenceEquals(x, view)) < 0) list.Add(view);
        }

        private static void RemoveRef(List<MonoBehaviour> list, MonoBehaviour view)
        {
            list.RemoveAll(x => ReferenceEquals(x, view));
        }

        /// <summary>The context of the nearest ContextView on the view's object or its parents, else the first context.</summary>
        private static IContext FindFor(MonoBehaviour view)
        {
            for (var t = view.transform; t != null; t = t.parent)
            {
                var cv = t.gameObject.GetComponent<ContextView>();
                if (cv != null && cv.context != null) return cv.context;
            }
            var first = firstContext as Context;
            if (first != null && IsGone(first.contextView)) return null;
            return firstContext;
        }
    }

    /// <summary>A context with an injection binder; cross-context bindings are shared with every context made under the first one.</summary>
    public class CrossContext : Context
    {
        private static Dictionary<InjectionBinder.BindingKey, InjectionBinding> sharedCrossBindings;

        public CrossContext() : base() { }
        public CrossContext(object view, ContextStartupFlags flags) : base(view, flags) { }
        public CrossContext(object view, bool autoMapping) : base(view, autoMapping) { }
        public CrossContext(object view) : base(view) { }

        /// <summary>
        /// Setting a binder of another class, or null, keeps the current binder in this stub,
        /// unlike StrangeIoC, which stores the value given.
        /// </summary>
        public IInjectionBinder injectionBinder { get { return binder; } set { binder = value as InjectionBinder ?? binder; } }

        private InjectionBinder binder;

        internal override void OnBecameFirst()
        {
            sharedCrossBindings = new Dictionary<InjectionBinder.BindingKey, InjectionBinding>();
        }

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            binder = new InjectionBinder();
            if (sharedCrossBindings == null) sharedCrossBindings = new Dictionary<InjectionBinder.BindingKey, InjectionBinding>();
            binder.crossContextBindings = sharedCrossBindings;
        }

        protected override void RegisterView(MonoBehaviour view)
        {
            base.RegisterView(view);
            binder.InjectInto(view);
        }
    }

    /// <summary>A context with a mediation binder: a registered view gets its bound mediators added, injected and registered.</summary>
    public class MVCSContext : CrossContext
    {
        private readonly Dictionary<MonoBehaviour, List<Mediator>> mediators = new Dictionary<MonoBehaviour, List<Mediator>>(ReferenceEqualityComparer.Instance);
        private MediationBinder mediation;

        public MVCSContext() : base() { }
        public MVCSContext(MonoBehaviour view) : base(view) { }
        public MVCSContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags) { }
        public MVCSContext(MonoBehaviour view, bool autoMapping) : base(view, autoMapping) { }

        public IMediationBinder mediationBinder { get { return mediation; } }

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            // This only creates the mediation binder and binds nothing into the injection binder.
            // Members that ask for the context, the context view, the binders or the dispatcher
            // therefore stay unset, unlike StrangeIoC, whose MVCSContext binds these values here.
            mediation = new MediationBinder();
        }

        protected override void mapBindings()
        {
            base.mapBindings();
        }

        protected override void RegisterView(MonoBehaviour view)
        {
            base.RegisterView(view);
            var types = mediation.MediatorsFor(view.GetType());
            if (types.Count == 0) return;
            var list = new List<Mediator>();
            mediators[view] = list;
            var binderImpl = (InjectionBinder)injectionBinder;
            foreach (var mt in types)
            {
                var m = view.gameObject.AddComponent(mt) as Mediator;
                if (m == null) continue;
                list.Add(m);
                var cv = contextView as Component;
                if (cv != null) m.contextView = cv.gameObject;
                binderImpl.InjectInto(m, view, view.GetType());
                m.PreRegister();
                m.OnRegister();
            }
        }

        protected override void UnregisterView(MonoBehaviour view)
        {
            base.UnregisterView(view);
            List<Mediator> list;
            if (ReferenceEquals(view, null) || !mediators.TryGetValue(view, out list)) return;
            mediators.Remove(view);
            foreach (var m in list)
            {
                m.OnRemove();
                if (m != null) UnityEngine.Object.Destroy(m);
            }
        }

        public override void EnableView(object view)
        {
            List<Mediator> list;
            var mb = view as MonoBehaviour;
            if (!ReferenceEquals(mb, null) && mediators.TryGetValue(mb, out list))
                foreach (var m in list) m.OnEnabled();
        }

        public override void DisableView(object view)
        {
            List<Mediator> list;
            var mb = view as MonoBehaviour;
            if (!ReferenceEquals(mb, null) && mediators.TryGetValue(mb, out list))
                foreach (var m in list) m.OnDisabled();
        }
    }
}
