/*
 * Base for one background layer image: it keeps the sprite and fade of its own Image and of every
 * child Image in step. Subclasses decide how the layer moves by implementing MoveGraphic.
 */
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using DG.Tweening;
namespace Assets.NordeDor.Unity.Framework.MonoBehaviours.Scrolling
{
    [RequireComponent(typeof(Image))]
    public abstract class MoveableGraphic : MonoBehaviour
    {
        public Image _Graphic;
        public Sprite sprite {

            get { return _Graphic.sprite; }

            set    {
                _Graphic.sprite = value;
                GetComponentsInChildren<Image>().ToList().ForEach(x => x.sprite = value);
            }

        }

        public void DOFade(float value, float time) {

            _Graphic.DOFade(value, time);
            GetComponentsInChildren<Image>().ToList().ForEach(x => x.DOFade(value, time));
        }

        private Image[] m_children;
        /// <summary>
        /// When no Image is assigned, this falls back to the Image on this object, which
        /// RequireComponent guarantees exists.
        /// </summary>
        protected void Start() {
            if (_Graphic == null) {
                _Graphic = GetComponent<Image>();
            }
        }

        public abstract void MoveGraphic(Vector2 moveInterval, float speed = 1, float shift = 0);

        public void SetSprites(SpriteArray array) {
            // Each image draws its own random index in [0, Length), so children can show different
            // sprites from the same set.
            _Graphic.sprite = array[UnityEngine.Random.Range(0, array._Values.Length)];
            GetComponentsInChildren<Image>().ToList().ForEach(x => x.sprite = array[UnityEngine.Random.Range(0, array._Values.Length)]);
        }

    }
}
