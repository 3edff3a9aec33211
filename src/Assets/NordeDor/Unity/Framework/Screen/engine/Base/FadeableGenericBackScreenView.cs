/*
 * A fading screen that remembers which screen to return to. Init takes that screen from the first
 * init parameter, and NavigateBack fades to it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.NordeDor.Unity.Framework.Screen.engine.Base
{
    public class FadeableGenericBackScreenView : FadeableScreenView
    {
        protected ScreenItem m_backScreen;

        public void SetBackScreen(ScreenItem screen)
        {
            m_backScreen = screen;
        }

        public ScreenItem _BackScreen { get { return m_backScreen; } }

        public override void Init(params object[] initParams)
        {
            base.Init(initParams);
            // If there are no parameters, or the first one's runtime type is not exactly
            // ScreenItem, the back target falls back to the base app screen.
            if (initParams.Length == 0)
            {
                m_backScreen = ScreenIds.BaseAppScreen;
            }
            else if (initParams[0].GetType() != typeof(ScreenItem)) { m_backScreen = ScreenIds.BaseAppScreen; }
            else { SetBackScreen((ScreenItem)initParams[0]); }
        }

        public void NavigateBack(ScreenItem def = null, params object[] initParams)
        {
            // The order of choice is the stored back screen, then the def argument, then the base
            // app screen.
            if (m_backScreen != null) { FadeScreen(m_backScreen, initParams); }
            else if (def != null) { FadeScreen(def, initParams); }
            else { FadeScreen(ScreenIds.BaseAppScreen, initParams); }
        }

    }
}
