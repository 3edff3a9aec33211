/*
 * Shows a screenshot as an overlay image that fades in and out with DOTween. Show activates the
 * image, captures the screen unless the caller already did, and fades to opaque. Hide fades to
 * transparent and then clears the sprite and deactivates the image.
 */
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions.MonoExtensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.components;

namespace Nordedor.Framework.UnityComponents.Goals
{
    public class BlurImage : MonoBehaviour {

		public Image _BlurImage;

		public void CaptureScreen() {
			_BlurImage.sprite = ScreenshotHelper.TakeScreenshot(75, 2, 2);
			_BlurImage.gameObject.Activate();
		}

		public void Show(float animationTime, bool captured = false) {
			_BlurImage.gameObject.Activate();
			if (!captured) {
				CaptureScreen();
			}
			ShowTween(animationTime).Play();
		}

		public void Hide(float animationTime) {
			HideTween(animationTime)
				.OnComplete(() => {
					// Dropping the sprite means the next Show displays a fresh capture instead of
					// a stale one.
					_BlurImage.sprite = null;
					_BlurImage.gameObject.Deactivate();
				}).Play();
		}

		/// <summary>
		/// ShowTween and HideTween only build the fades, so callers can put them into their own
		/// sequences.
		/// </summary>
		public Tween ShowTween(float animationTime) {
			return _BlurImage.DOFade(1f, animationTime);
		}

		public Tween HideTween(float animationTime) {
			return _BlurImage.DOFade(0f, animationTime);
		}
	}

}
