/*
 * Level popup that is shown and hidden by scale tweens; a scale near zero means hidden. Both
 * Display overloads act only when scale x is below 0.01, so calls while the popup is open or
 * opening do nothing. _Visible becomes true when the grow tween ends and false when the first step
 * of Close ends. The setters forward to LevelDetailsScript, and PlayLevel starts the pending level
 * stored by the campaign screen.
 */
using DG.Tweening;
using Assets.Main.Common.src;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.def;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.UI;
using Assets.NordeDor.Unity.Framework.Screen.engine;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.NewCampaingScreen
{
    public class LevelPopupScript : MonoBehaviour
    {
        public int _Mission;
        public bool _Visible;
        public LevelDefVO _LevelDef;

        public LevelDetailsScript _LevelDetails;
        public BlurImage _BlurImage;

        /// <summary>
        /// Plays the attached sound effect if there is one, shows the blur, grows to 1.1 over 0.5
        /// seconds, then settles to 1 over 0.1 seconds.
        /// </summary>
        public void Display()
        {
            if (transform.localScale.x < 0.01f)
            {
                SoundEffect soundEffect = GetComponent<SoundEffect>();
                if (soundEffect)
                {
                    soundEffect.Play();
                }
                _BlurImage.Show(0.5f);
                transform.DOScale(new Vector3(1.1f, 1.1f), 0.5f).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(1f, 1f), 0.1f);
                    _Visible = true;
                });
            }
        }

        public void SetDefinitions(int levelnumber, LevelDefVO def)
        {
            _LevelDetails.SetDefinitions(levelnumber, def);
        }

        public void SetStars(int stars)
        {
            _LevelDetails.SetStars(stars);
        }

        public void SetWins(int winReq, bool completed)
        {
            _LevelDetails.SetWins(winReq, completed);
        }

        /// <summary>
        /// This overload starts at the given local position and glides to the centre over 0.6
        /// seconds, without sound or blur.
        /// </summary>
        public void Display(Vector3 localPosition)
        {
            if (transform.localScale.x < 0.01f)
            {
                transform.localPosition = localPosition;
                transform.DOLocalMove(Vector3.zero, .6f);
                transform.DOScale(new Vector3(1.1f, 1.1f), 0.5f).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(1f, 1f), 0.1f);
                    _Visible = true;
                });
            }
        }

        public void PlayLevel()
        {
            // Requires ShowLevel to have stored a pending level first. Difficulty comes from
            // GameSettings by mission and level id, not from the level definition.
            TicTacToeGameLevelSetup playLevel = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel;

            ScreenHolder.Instance.FadeScreen(ScreenIds.CampaignGridScreen,
                playLevel._LevelDefinition._BoardDimension,
                playLevel._LevelDefinition._SymbolsToWin,
                GameSettings.GetLevelDifficulty(playLevel._Mission, playLevel._LevelDefinition._LevelId)._Difficulty,
                playLevel._LevelDefinition._RewardForWin, null, playLevel._LevelDefinition._ChanceToHumanStart,
                playLevel._LevelDefinition._RotateChange, CampaignType.New);

            AnalyticsHelper.LogEvent("Level Play", "Level " + GameModel.Instance._GameState._TicTacToeGameState._PlayLevel.GetLevelNumber(), "Play level");
            // Snapping the scale to zero hides the popup at once and lets the next Display run.
            transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// Hides the blur over 0.1 seconds, briefly grows to 1.1, then shrinks to zero over 0.5
        /// seconds. A Display during the shrink still sees a scale above 0.01 and does nothing.
        /// </summary>
        public void Close()
        {
            _BlurImage.Hide(0.1f);
            transform.DOScale(new Vector3(1.1f, 1.1f), 0.1f).OnComplete(() =>
            {
                transform.DOScale(new Vector3(0f, 0f), 0.5f);
                _Visible = false;
            });
        }
    }
}
