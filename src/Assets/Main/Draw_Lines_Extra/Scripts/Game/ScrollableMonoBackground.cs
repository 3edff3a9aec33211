/*
 * Keeps two layered backgrounds, one shown and one hidden, tracked by _Front: a caller loads a
 * sprite set into the hidden layer, then FadeSwitch cross-fades them and swaps roles, while Move
 * scrolls both alike so they stay aligned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
	[Serializable]
	public class ScrollableMonoBackground : MonoBehaviour {

		public MoveableGraphic _BackgroundFront;
		public MoveableGraphic _BackgroundBack;

		public SpriteArray[] _ScrollSprites;

		public int _MoveSpeed = 1;
		public float _FadeTime = 1;
		public float _Opacity = 1;

		protected bool _Front = true;

		void Start(){
			_Front = true;
			_BackgroundFront.DOFade (_Opacity, 0);
			_BackgroundBack.DOFade (0, 0);
		}

		public void FadeSwitch(){
			if (_Front) {
				_BackgroundFront.DOFade (0, _FadeTime);
				_BackgroundBack.DOFade (_Opacity, _FadeTime);
			} else {
				_BackgroundFront.DOFade (_Opacity, _FadeTime);
				_BackgroundBack.DOFade (0, _FadeTime);
			}
			// The flag flips at once, so during the fade GetVisibleBack already returns the layer
			// that is fading in.
			_Front = !_Front;
		}

		public void SetHiddenIndex(int index){
			GetHiddenBack().SetSprites (_ScrollSprites[ TrimIndex(index)]);
		}

		public void SetVisbleIndex(int index){
			GetVisibleBack().SetSprites (_ScrollSprites[TrimIndex(index)]);
		}

		/// <summary>
		/// Wraps any index into range, negatives included: with 3 sets, 4 gives 1 and -1 gives 3 +
		/// (-1) = 2; an empty array throws on the modulo.
		/// </summary>
		private int TrimIndex(int index){
			return (((index % _ScrollSprites.Length) >= 0) ? index % _ScrollSprites.Length : _ScrollSprites.Length + (index % _ScrollSprites.Length));
		}

		public MoveableGraphic GetVisibleBack(){
			return _Front ? _BackgroundFront : _BackgroundBack;
		}

		public MoveableGraphic GetHiddenBack(){
			return _Front ? _BackgroundBack : _BackgroundFront;
		}

		public void Move(Vector2 slide, float shift = 0){
			_BackgroundFront.MoveGraphic (slide, _MoveSpeed, shift);
			_BackgroundBack.MoveGraphic (slide, _MoveSpeed, shift);
		}
	}
}
