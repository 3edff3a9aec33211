/*
 * Drives a full-screen fade overlay and an optional loading indicator with DOTween tweens. FadeIn
 * sets the overlay to the color from GetCurrentGameColor(0) and tweens it to opaque over 0.25
 * seconds. When _Loading is set, FadeIn also activates the loading image, text and progress bar
 * and fades them in. FadeOut starts from GetCurrentGameColor(1), fades the overlay out over 0.4
 * seconds and drops the loading widgets to transparent at once. LoadingProgress maps a progress
 * value to the bar fill and a percentage label.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Assets.NordeDor.Unity.Framework.UI;
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using FadeableScreen = Assets.NordeDor.Unity.Framework.Screen.engine.Base.FadeableScreenView;

namespace Assets.Main.Draw_Lines_Extra.Scripts.UI
{
    public class FadeScript : MonoBehaviour
    {
        public Image _FadeImage;
        public Image _LoadingImage;
        public Image _LoadingProgressImage;
        public Text _LoadingText;
        public bool _Loading;

        public void FadeIn()
        {
            EffectLayer.Instance.ParticleChanceScreen();
            _FadeImage.enabled = true;
            var color = FadeableScreen.GetCurrentGameColor(0);
            _FadeImage.color = color;
            _FadeImage.DOFade(1, 0.25f).SetEase(Ease.InCubic);
            if (_Loading)
            {
                _LoadingImage.gameObject.Activate();
                _LoadingImage.DOFade(1, 0.25f).SetEase(Ease.InCubic);
                _LoadingText.gameObject.Activate();
                // Text alpha is reset to zero first, so its fade starts from invisible rather than
                // from whatever alpha it last had.
                _LoadingText.color = new Color(1, 1, 1, 0f);
                _LoadingText.DOFade(1, 0.25f).SetEase(Ease.InCubic);
                _LoadingProgressImage.gameObject.Activate();
                _LoadingProgressImage.GetComponent<DynamicMaterial>().DOFade(1, 0.25f);
            }
        }

        public void FadeOut()
        {
            _FadeImage.enabled = true;
            SoundManager.PlaySFX("positive2");
            _FadeImage.color = FadeableScreen.GetCurrentGameColor(1);
            _FadeImage.DOFade(0, 0.4f).SetEase(Ease.InCubic);
            if (_Loading)
            {
                _LoadingImage.enabled = true;
                // A zero duration makes the loading widgets jump to transparent immediately, while
                // the overlay itself takes 0.4 seconds.
                _LoadingImage.DOFade(0, 0).SetEase(Ease.InCubic);
                _LoadingText.enabled = true;
                _LoadingText.color = new Color(1, 1, 1, 1);
                _LoadingText.DOFade(0, 0).SetEase(Ease.InCubic);
                _LoadingProgressImage.enabled = true;
                _LoadingProgressImage.GetComponent<DynamicMaterial>().DOFade(0, 0);
            }
        }

        public void LoadingProgress(float prog)
        {
            // Progress is scaled against 0.9, so 0.45 gives a fill of 0.5 and 0.9 fills the bar
            // completely; anything above 0.9 gives a fill above 1.
            _LoadingProgressImage.fillAmount = prog / 0.9f;
            // The label snaps to 100 once prog reaches 0.9; below that it shows prog*100 with at
            // least two digits, so 0.05 shows "05%" and 0.456 rounds to "46%".
            _LoadingText.text = string.Format("{0:#00}%", prog >= 0.9f? 100 : prog * 100);
        }
    }
}
