/*
 * Base view for screens and popups, exposing the lifecycle calls that ScreenHolder makes: Init,
 * FadeIn and FadeOut each dispatch their completion signal at once unless a subclass overrides
 * them. For popups, RenderBackground puts a screenshot with a shader material on the view's Image,
 * and FadeOut releases that screenshot again.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.components;


namespace Assets.NordeDor.Unity.Framework.Screen.engine
{
    public class ScreenView : View, IScreenView
    {
        public Signal SignalInitComplete { get; private set; }
        public Signal SignalFadeInComplete { get; private set; }
        public Signal SignalFadeOutComplete { get; private set; }

        public Image _BackgroundImage;
        private Material m_ShaderedMaterial;
        private Sprite m_ScreenshotSprite;

        protected override void Awake()
        {
            base.Awake();
            // The signals are created in Awake, so listeners can only subscribe after the object
            // has awoken.
            SignalInitComplete = new Signal();
            SignalFadeInComplete = new Signal();
            SignalFadeOutComplete = new Signal();

            _BackgroundImage = GetComponent<Image>();
        }

        public void InjectionInit()
        {
            // Registers this view with the surrounding injection context; ScreenHolder calls this
            // for prefabs it instantiates at runtime.
            bubbleToContext(this, BubbleType.Add, false);
        }

        public virtual void Back()
        {

        }

        public virtual void RenderBackground()
        {
            if (_BackgroundImage != null)
            {
                // The previous screenshot's texture and sprite are destroyed before a new one is
                // taken, so repeated openings do not accumulate textures.
                if (m_ScreenshotSprite != null)
                {
                    Destroy(m_ScreenshotSprite.texture);
                    Destroy(m_ScreenshotSprite);
                }
                m_ScreenshotSprite = ScreenshotHelper.TakeScreenshot(75, 2, 2);
                _BackgroundImage.sprite = m_ScreenshotSprite;
                // The material is created once and reused on later calls.
                if (m_ShaderedMaterial == null)
                {
                    m_ShaderedMaterial = new Material(Shader.Find("ts/fast/PopUpBg"));
                }
                _BackgroundImage.material = m_ShaderedMaterial;
            }
        }

        public virtual void Init(params object[] initParams)
        {
            SignalInitComplete.Dispatch();
        }

        public virtual void FadeIn()
        {
            SignalFadeInComplete.Dispatch();
        }

        public virtual void FadeOut()
        {
            // Releases the screenshot on close and clears the sprite so that the Image does not
            // point at a destroyed object.
            if (_BackgroundImage != null && m_ScreenshotSprite != null)
            {
                Destroy(m_ScreenshotSprite.texture);
                Destroy(m_ScreenshotSprite);
                m_ScreenshotSprite = null;
                _BackgroundImage.sprite = null;
            }
            SignalFadeOutComplete.Dispatch();
        }
    }
}
