/*
 * The StrangeIoC context for the screen engine. It makes one cross-context ScreenChangeSingal
 * shared by every context, and pairs each ScreenChangeChecks view with a
 * ScreenChangeChecksMediator. A dispatch of the signal goes to the mediator, then to the view,
 * then to the view's UnityEvent listeners.
 */
using Assets.Nordedor.Framework.UnityComponents.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Nordedor.Framework.UnityComponents.Screen.engine
{
    public class ScreenEngineContext : MVCSContext
    {
        public ScreenEngineContext()
        {
        }

        public ScreenEngineContext(MonoBehaviour view, bool autoMapping) : base(view, autoMapping)
        {
        }

        public ScreenEngineContext(MonoBehaviour view, strange.extensions.context.api.ContextStartupFlags flags) : base(view, flags)
        {
        }

        public ScreenEngineContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();
            // Binding the signal as a cross-context singleton means a dispatch from any context
            // reaches mediators in this one.
            injectionBinder.Bind<ScreenChangeSingal>().ToSingleton().CrossContext();
            mediationBinder.Bind<ScreenChangeChecks>().To<ScreenChangeChecksMediator>();
        }
    }
}
