/*
 * Shows a screenshot on _BlurImage and fades it in or out with DOTween. Show captures a new
 * screenshot unless the caller passes captured as true after calling CaptureScreen itself. Hide
 * clears the sprite and deactivates the object only once its fade has finished.
 */
using Assets.Main.src.app.components;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public class BlurImage : MonoBehaviour {

        public Image _BlurImage;

        public void CaptureScreen()
        {
            _BlurImage.sprite = ScreenshotHelper.TakeScreenshot (75, 2, 2);
            _BlurImage.gameObject.Activate();
        }

        public void Show(float animationTime, bool captured = false)
        {
            _BlurImage.gameObject.Activate();
            if (!captured)
            {
                CaptureScreen();
            }

            ShowTween(animationTime).Play();
        }

        public void Hide(float animationTime)
        {
            HideTween(animationTime).OnComplete(() =>
            {
                _BlurImage.sprite = null;
                _BlurImage.gameObject.Deactivate();
            }).Play();
        }
        
        /// <summary>
        /// Only builds the fade to alpha 1. HideTween likewise fades to 0 without Hide's sprite
        /// clearing and deactivation, so callers using these directly must handle that cleanup
        /// themselves.
        /// </summary>
        public DG.Tweening.Tween ShowTween(float animationTime)
        {
            return DG.Tweening.ShortcutExtensions46.DOFade(_BlurImage, 1, animationTime);
        }

        public DG.Tweening.Tween HideTween(float animationTime)
        {
            return DG.Tweening.ShortcutExtensions46.DOFade(_BlurImage, 0, animationTime);
        }
    }
}
