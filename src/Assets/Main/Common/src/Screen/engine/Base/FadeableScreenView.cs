/*
 * Screen base that hides transitions behind a full-screen Image tinted with the current game's
 * color. Init shows the image opaque and fades it out, disabling it when done. FadeScreen does the
 * reverse and opens the next screen through ScreenHolder once the image is fully opaque. LoadScene
 * is a coroutine that loads a scene asynchronously while feeding progress to an optional
 * FadeScript.
 */
using System.Collections;
using Assets.Main.Common.src.UI;
using Assets.Main.Draw_Lines_Extra.Scripts.UI;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.model.abstracts;
using Assets.Main.TicTacToeGlow.src.game.def;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Main.Common.src.Screen.engine.Base
{
    public class FadeableScreenView : ScreenView
    {
        public Image _FadeInBlack;

        public override void Init(params object[] initParams)
        {
            _FadeInBlack.enabled = true;
            _FadeInBlack.color = GetGameColor();
            _FadeInBlack.DOFade(0f, 0.4f).SetEase(Ease.OutSine).OnComplete(FadeInComplete);
            SoundManager.PlaySFX("positive2", false, 0.0f, 1f, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0.0f, 1f);
            base.Init(initParams);
            
        }
        
        protected void FadeScreen(string screen, params object[] initParams)
        {
            EffectLayer.Instance.ParticleChanceScreen();
            _FadeInBlack.enabled = true;
            // Starts fully transparent in the game color, so the fade to 1 over 0.25 seconds
            // covers the old screen before ShowScreen swaps it.
            _FadeInBlack.color = GetGameColor(0);
            _FadeInBlack.DOFade(1f, 0.25f).SetEase(Ease.OutSine).OnComplete(() => ScreenHolder.Instance.ShowScreen(screen, initParams));
              
        }

        protected void FadeScreen(ScreenItem screen, params object[] initParams)
        {
            EffectLayer.Instance.ParticleChanceScreen();
            _FadeInBlack.enabled = true;
            _FadeInBlack.color = GetGameColor(0f);
            _FadeInBlack.DOFade(1f, 0.25f).SetEase(Ease.OutSine).OnComplete(() => ScreenHolder.Instance.ShowScreen(screen, initParams));
          
        }

        protected void FadeInComplete()
        {
            _FadeInBlack.enabled = false;
        }

        /// <summary>
        /// Looks up the color by the current game id and overrides only alpha; GetGameColor(0)
        /// gives the same hue fully transparent.
        /// </summary>
        public static Color GetGameColor(float alfa = 1f)
        {
            Color c = GameSettings._GameColors[GameModel.Instance._GameState._CurrentGameId];
            c.a = alfa;
            return c;
        }

        protected IEnumerator LoadScene(string scene, FadeScript fadeScript)
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(scene);

            if (fadeScript)
            {
                fadeScript.WithLoading().FadeIn();
            }

            while (!async.isDone)
            {
                if (fadeScript)
                {
                    fadeScript.LoadingProgress(async.progress);
                }
                yield return null;
            }
            // Reached only after async.isDone, so ScreenHolder is marked inactive and this object
            // hidden once the new scene has loaded.
            ScreenHolder.Instance._Active = false;
            this.gameObject.Deactivate();
            yield return async;
        }
    }
}
