/*
 * Fading screen that remembers where back navigation leads: Init takes the first ScreenItem
 * argument as the back target, and NavigateBack fades to that target, else to def, else to the
 * main menu.
 */
using UnityEngine;

namespace Assets.Main.Common.src.Screen.engine.Base
{
    public class FadeableGenericBackScreenView : FadeableScreenView
    {
        protected ScreenItem m_backScreen;

        public void SetBackScreen(ScreenItem screen)
        {
            m_backScreen = screen;
        }

        public ScreenItem _BackScreen
        {
            get { return m_backScreen; }
        }

        public override void Init(params object[] initParams)
        {
            base.Init(initParams);
            // Exact type match: no arguments, or a first argument of any other type, resets the
            // target to the main menu, so a screen reopened without one forgets its previous
            // target.
            if (initParams.Length == 0 || initParams[0].GetType() != typeof(ScreenItem))
                 m_backScreen = ScreenIds.MainMenuScreen;
            else
            {
                SetBackScreen((ScreenItem)initParams[0]);
            }
        }

        public void NavigateBack(ScreenItem def = null, params object[] initParams)
        {
            if (m_backScreen != null)
            {
                FadeScreen(m_backScreen, initParams);
            }
            else
            {
                if (def != null)
                {
                    FadeScreen(def, initParams);
                }
                else
                {
                    FadeScreen(ScreenIds.MainMenuScreen, initParams);
                }
            }
        }
    }
}
