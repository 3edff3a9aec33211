/*
 * Runs two stacked layers as a cross-fading pair: one shows at _Opacity and the other at zero, and
 * _Front records which is which. Callers load sprite sets into either layer by index, swap the
 * layers with FadeSwitch, and scroll both with Move.
 */
using DG.Tweening;
using System;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.NordeDor.Unity.Framework.MonoBehaviours.Scrolling
{
    [Serializable]
    public class ScrollableMonoBackground : MonoBehaviour
    {
        public MoveableGraphic _BackgroundFront;
        public MoveableGraphic _BackgroundBack;
        public SpriteArray[] _ScrollSprites;
        public float _MoveSpeed = 1f;
        public float _FadeTime = 1f;
        public float _Opacity = 1f;

        protected bool _Front = true;

        /// <summary>
        /// Starts with the front layer visible and the back layer transparent, applied at once by a
        /// zero-time fade.
        /// </summary>
        void Start() {
            _Front = true;
            _BackgroundFront.DOFade(_Opacity, 0);
            _BackgroundBack.DOFade(0, 0);
        }

        public void FadeSwitch() {

            if (_Front) {
                _BackgroundFront.DOFade(0, _FadeTime);
                _BackgroundBack.DOFade(_Opacity, _FadeTime);
            }
            else {
                _BackgroundFront.DOFade(_Opacity, _FadeTime);
                _BackgroundBack.DOFade(0, _FadeTime);
            }
            // Flips after the tweens start, so GetVisibleBack and GetHiddenBack report the new
            // roles while the fade runs.
            _Front = !_Front;
        }


        public void SetHiddenIndex(int index) {

                     GetHiddenBack().SetSprites(_ScrollSprites[TrimIndex(index)]);


        }

        public void SetVisbleIndex(int index) {
            GetVisibleBack().SetSprites(_ScrollSprites[TrimIndex(index)]);
        }

        private int TrimIndex(int index) {
            // Wraps any index into range: with 3 sets, 4 gives 1 and -1 gives 2. An empty array
            // throws DivideByZeroException.
            return index % _ScrollSprites.Length < 0 ? _ScrollSprites.Length + index % _ScrollSprites.Length : index % _ScrollSprites.Length;
        }

        public MoveableGraphic GetVisibleBack() {
            return _Front == false ? _BackgroundBack : _BackgroundFront;
        }

        public MoveableGraphic GetHiddenBack() {
            return _Front == false ? _BackgroundFront : _BackgroundBack;
        }

        public void Move(Vector2 slide, float shift = 0) {
            // Both layers move identically, so they stay aligned whichever one is showing.
            _BackgroundFront.MoveGraphic(slide, _MoveSpeed, shift: shift);
            _BackgroundBack.MoveGraphic(slide, _MoveSpeed, shift: shift);
        }




    }

}
