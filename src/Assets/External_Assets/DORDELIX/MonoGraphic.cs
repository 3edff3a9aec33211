/*
 * Gives a GameObject's SpriteRenderer, Image or RawImage one colour, alpha and sprite interface by
 * going through a lazily built RendererWrapper, and adds DOTween colour and fade tweens on top of
 * it.
 */
using UnityEngine;
using DG.Tweening;

namespace Assets.External_Assets.DORDELIX
{
    public class MonoGraphic : MonoBehaviour
    {
        private RendererWrapper m_wrapper;

        #region getters and setters
        /// <summary>
        /// SetSprite, GetSprite, SetColor, DOColor and DOFade use m_wrapper without calling
        /// SetupWraper, so they depend on Awake or one of the properties having built it first.
        /// </summary>
        public void SetSprite(Sprite sprite)
        {
            m_wrapper.SetSprite(sprite);
        }

        public Sprite GetSprite()
        {
            return m_wrapper.GetSprite();
        }

        public Color color
        {
            get
            {
                SetupWraper();
                return m_wrapper.GetColor();
            }
            set
            {
                SetupWraper();
                m_wrapper.SetColor(value);
            }
        }

        public Sprite sprite
        {
            get
            {
                SetupWraper();
                return m_wrapper.GetSprite();
            }

            set
            {
                SetupWraper();
                m_wrapper.SetSprite(value);
            }
        }
        #endregion

        void Awake()
        {
            SetupWraper();
        }


        public void SetColor(Color color)
        {
            m_wrapper.SetColor(color);
        }

        public void DOColor(Color color, float animationTime)
        {
            // The getter and setter lambdas let DOTween start from whatever colour the wrapped
            // renderer has right now and ease it to the target over animationTime seconds.
            DOTween.To(() => m_wrapper.GetColor(), x => m_wrapper.SetColor(x), color, animationTime);
        }

        public void DOFade(float value, float animationTime)
        {
            DOTween.To(() => m_wrapper.GetAlpha(), x => m_wrapper.SetAlpha(x), value, animationTime);
        }

        private void SetupWraper()
        {
            if (m_wrapper == null)
            {
                m_wrapper = new RendererWrapper();
                m_wrapper.SetGameObject(gameObject);
            }

            // Looks again when the wrapper found no renderer, so a renderer added after the first
            // lookup still gets picked up.
            if (m_wrapper.IsEmpty())
            {
                m_wrapper.SetGameObject(gameObject);
            }
        }
    }
}
