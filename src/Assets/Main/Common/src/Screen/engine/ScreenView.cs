/*
 * Base MonoBehaviour for screens and popups. It creates three completion signals in Awake, and by
 * default Init, FadeIn and FadeOut each dispatch theirs at once. RenderBackground puts a
 * screenshot into the background Image with a reused shader material. That screenshot lives until
 * the next RenderBackground or until FadeOut releases it.
 */
using Assets.Main.src.app.components;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.Screen.engine
{
    /// <summary>
    /// Base class for UI screens and Popups
    /// </summary>
    public class ScreenView : MonoBehaviour, IScreenView
    {
        public Image _BackgroundImage;
        private Material m_ShaderedMaterial;
        private Sprite m_ScreenshotSprite;
        #region IScreenView implementation

        public strange.extensions.signal.impl.Signal SignalInitComplete { get; private set; }
        public strange.extensions.signal.impl.Signal SignalFadeInComplete { get; private set; }
        public strange.extensions.signal.impl.Signal SignalFadeOutComplete { get; private set; }

        #endregion

        /// <summary>
        /// UNITY MEMBER
        /// </summary>
        protected virtual void Awake()
        {
            // The signals exist only after Awake runs. A subclass that overrides Awake must call
            // base.Awake, or Init and the fades will hit a null signal.
            SignalInitComplete = new strange.extensions.signal.impl.Signal();
            SignalFadeInComplete = new strange.extensions.signal.impl.Signal();
            SignalFadeOutComplete = new strange.extensions.signal.impl.Signal();
            // Replaces whatever the inspector assigned with the Image on this object, or with null
            // if there is none. A null Image makes RenderBackground and the cleanup in FadeOut do
            // nothing.
            _BackgroundImage = GetComponent<Image>();
        }

        public virtual void Back()
        {

        }


        /// <summary>
        /// UNITY MEMBER
        /// </summary>
        protected virtual void Start()
        {

        }

        /// <summary>
        /// UNITY MEMBER
        /// </summary>
        protected virtual void Update()
        {

        }

        public virtual void RenderBackground()
        {
            if (_BackgroundImage != null)
            {
                if (m_ScreenshotSprite != null)
                {
                    // Destroying the sprite alone would leave its texture alive. So both the
                    // previous texture and sprite are destroyed before a new screenshot replaces
                    // them.
                    Destroy(m_ScreenshotSprite.texture);
                    Destroy(m_ScreenshotSprite);
                }
                m_ScreenshotSprite = ScreenshotHelper.TakeScreenshot(75, 2, 2);
                _BackgroundImage.sprite = m_ScreenshotSprite;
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
            if (_BackgroundImage != null && m_ScreenshotSprite != null)
            {
                Destroy(m_ScreenshotSprite.texture);
                Destroy(m_ScreenshotSprite);
                m_ScreenshotSprite = null;
            }

            SignalFadeOutComplete.Dispatch();
        }
    }
}
