/*
 * Screen view lifecycle: Init, FadeIn and FadeOut each have a matching completion signal, and Init
 * takes loose object parameters.
 */
using strange.extensions.signal.impl;

namespace Assets.NordeDor.Unity.Framework.Screen.engine {
    public interface IScreenView {
        Signal SignalInitComplete { get; }

        Signal SignalFadeInComplete { get; }

        Signal SignalFadeOutComplete { get; }

        void Init(params object[] initParams);

        void RenderBackground();

        void FadeIn();

        void FadeOut();
    }
}
