/*
 * Contract for a screen view. It takes init arguments, draws its background and fades in and out.
 * Init and both fades raise a StrangeIoC signal when they complete.
 */
using strange.extensions.signal.impl;


namespace Assets.Main.Common.src.Screen.engine
{
    public interface IScreenView
    {
        Signal SignalInitComplete { get; }
        Signal SignalFadeInComplete { get; }
        Signal SignalFadeOutComplete { get; }

        void Init(params object[] initParams);
        void RenderBackground();
        void FadeIn ();    
        void FadeOut ();
    }
}
