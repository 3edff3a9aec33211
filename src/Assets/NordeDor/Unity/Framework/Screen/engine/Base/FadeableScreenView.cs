/*
 * A screen base class that fades a full-screen Image overlay in the current game's colour. On Init
 * the overlay starts opaque, fades out over 0.4 seconds and is then disabled. FadeScreen plays the
 * particle effect, fades the overlay to opaque over 0.25 seconds, and only then asks ScreenHolder
 * to show the next screen, so the switch happens behind a covered screen. FadeIn and FadeOut do
 * the same fades without changing screen. They record the result in _Faded and call an optional
 * callback.
 */
using Assets.NordeDor.Unity.Framework.UI;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Assets.Main.src.app.components;

namespace Assets.NordeDor.Unity.Framework.Screen.engine.Base
{
    public class FadeableScreenView : ScreenView
    {
        public Image _FadeInBlack;
        /// <summary>
        /// Set to true once FadeOut finishes and back to false once FadeIn finishes. Init and
        /// FadeScreen leave it unchanged.
        /// </summary>
        protected bool _Faded;

        public override void Init(params object[] initParams)
        {
            // The overlay must be enabled before the fade. The completion callback disables it
            // again so it stops covering the screen.
            _FadeInBlack.enabled = true;
            _FadeInBlack.color = GetCurrentGameColor(1);

            _FadeInBlack.DOFade(0, 0.4f).SetEase(Ease.InSine).OnComplete(FadeInComplete);
            base.Init(initParams);
        }

        protected void FadeScreen(string screen, params object[] initParams)
        {
            EffectLayer.Instance.ParticleChanceScreen();
            _FadeInBlack.enabled = true;
            // The overlay starts fully transparent in the game colour so that it can fade up to
            // opaque.
            _FadeInBlack.color = GetCurrentGameColor(0);
            _FadeInBlack.DOFade(1, 0.25f).SetEase(Ease.InSine).OnComplete(()=>ScreenHolder.Instance.ShowScreen(screen, initParams));
        }

        protected void FadeScreen(ScreenItem screen, params object[] initParams)
        {
            EffectLayer.Instance.ParticleChanceScreen();
            _FadeInBlack.enabled = true;
            _FadeInBlack.color = GetCurrentGameColor(0);
            _FadeInBlack.DOFade(1, 0.25f).SetEase(Ease.InSine).OnComplete(() => ScreenHolder.Instance.ShowScreen(screen, initParams));
        }

        /// <summary>
        /// Fade screen in by inverse
        /// </summary>
        public void FadeIn(System.Action onCompete = null)
        {
            _FadeInBlack.enabled = true;
            _FadeInBlack.color = GetCurrentGameColor(1);
            _FadeInBlack.DOFade(0, 0.4f).SetEase(Ease.InSine).OnComplete(()=> {
                _Faded = false;
                // The overlay is disabled once it is transparent, the same as FadeInComplete does
                // after Init.
                _FadeInBlack.enabled = false;
                if (onCompete != null) { onCompete(); }
            } );
        }

        /// <summary>
        /// Fade screen out
        /// </summary>
        public void FadeOut(System.Action onCompete = null)
        {
            EffectLayer.Instance.ParticleChanceScreen();
            _FadeInBlack.enabled = true;
            _FadeInBlack.color = GetCurrentGameColor(0);
            _FadeInBlack.DOFade(1, 0.25f).SetEase(Ease.InSine).OnComplete(() => {
                _Faded = true;
                if (onCompete != null) { onCompete(); }
            });
        }

        protected void FadeInComplete()
        {
            _FadeInBlack.enabled = false;
        }

        /// <summary>
        /// Uses the colour of the running app, from TinyUnityConstants.AppId, with the given alpha.
        /// </summary>
        public static Color GetCurrentGameColor(float alfa = 1)
        {
            return GetGameColor(TinyUnityConstants.AppId, alfa);
        }

        public static Color GetGameColor(int gameId, float alfa = 1)
        {
            // Ids 1 and 2 map to fixed hex colours, and any other id gets a fixed RGB colour. The
            // alpha is always replaced, so GetGameColor(2, 0.5f) gives the second colour at half
            // opacity.
            switch (gameId)
            {
                case 1:
                    var c = ColorHelper.HexToColor("#626257FF");
                    c.a = alfa;
                    return c;
                case 2:
                    var c2 = ColorHelper.HexToColor("#691F2FFF"); //"red"
                    c2.a = alfa;
                    return c2;
                default:
                    return new Color(0.043f, 0.16f, 0.3f, alfa);
            }
        }

    }
}
