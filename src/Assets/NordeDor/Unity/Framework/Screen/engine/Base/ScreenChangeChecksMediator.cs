/*
 * Connects the shared screen-change signal to its ScreenChangeChecks view. It listens while
 * registered, stops listening when removed, and forwards each ScreenItem to the view.
 */
using Assets.Nordedor.Framework.UnityComponents.Screen.engine;
using strange.extensions.mediation.impl;

namespace Assets.NordeDor.Unity.Framework.Screen.engine.Base
{
    public class ScreenChangeChecksMediator : Mediator
    {
        [Inject]
        public ScreenChangeChecks view { get; set; }

        [Inject]
        public ScreenChangeSingal screenChangeSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            screenChangeSignal.AddListener(SreenChange);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Without this, the shared singleton signal would keep calling into a removed view.
            screenChangeSignal.RemoveListener(SreenChange);
        }

        public void SreenChange(ScreenItem item)
        {
            view.OnScreenChange(item);
        }
    }
}
