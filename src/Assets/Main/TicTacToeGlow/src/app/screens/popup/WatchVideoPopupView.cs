/*
 * Rewarded-video popup that grants a random boost for each watched ad, with a limited number of
 * videos and a cooldown timer. OnEnable chooses between the watch state and the no-videos
 * countdown from the remaining count and the bonus timer, and SetDoneButton rebinds the main
 * button to match. WatchButtonClick shows the ad, whose callback only sets a flag. Update then
 * shows the countdown, and when the flag is set it grants the boost, lowers the count, saves,
 * starts the cooldown once the count reaches zero and opens the reward popup.
 */
using System;
using System.Linq;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    public class WatchVideoPopupView : BasePopupScreen
    {
        public Text _RewardText;
        public Text _Timer;
        public GameObject _RewardPanel;
        public Button _DoneButton;
        public Button _ShopButton;
        public Image _ButtonIconImage;

        /// <summary>
        /// Written by the ad callback and read and cleared in Update, so the reward is handled on a
        /// later frame and not inside the callback.
        /// </summary>
        private bool adSucceeded;

        protected override void Awake()
        {
            base.Awake();
            // The current popup is closed before the event is logged, and then all popups are
            // closed before the shop is shown.
            _ShopButton.onClick.AddListener(() =>
            {
                ScreenHolder.Instance.CloseLastPopup();
                AnalyticsHelper.LogEvent("99_RewardedVideo", "Shop button click", " videos reaminig_" + GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining);
                ScreenHolder.Instance.CloseAllPopups();
                ScreenHolder.Instance.FadeScreen(ScreenIds.ShopScreen);
            });
        }

        public override void Init(object[] initParams)
        {
            // The first parameter, when given, is shown as the reward text.
            if (initParams.Length > 0)
            {
                var bonusType = (string) initParams[0];
                _RewardText.text = bonusType;
            }
        }

        protected override void OnEnable()
        {
            // With no videos left there are three cases: no timer, which starts the cooldown; an
            // expired timer, which refills the count to 5 and goes back to the watch state; or a
            // running timer, which leaves the countdown showing.
            if (GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining <= 0)
            {
                SetDoneButton(false);

                _RewardText.text = I2.Loc.ScriptLocalization.Sorry_no_videos_avaliable_now + ".";
                _RewardPanel.Deactivate();
                _Timer.gameObject.Activate();

                AnalyticsHelper.LogEvent("99_RewardedVideo", "All Videos Watched",string.Empty);

                var infoVO = TimeManager.Instance.GetTimerInfo(GameConstants.BONUS_VIDEO_TIMER_KEY);
                if (infoVO == null)
                {
                    TimeManager.Instance.CreateTimer(GameConstants.BONUS_VIDEO_TIMER_KEY, GameConstants.BONUS_VIDEO_TIMER_VALUE);
                }
                else if(infoVO._IsExpired)
                {
                    // The refill is not saved here; it is saved the next time a reward is granted.
                    GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining = 5;
                    SetDoneButton(true);

                    _RewardPanel.Activate();
                    _Timer.gameObject.Deactivate();
                    _RewardText.text = I2.Loc.ScriptLocalization.Descriptions.Descriptions_WatchVideo;
                }

            }
            else
            {
                SetDoneButton(true);

                _RewardPanel.Activate();
                _Timer.gameObject.Deactivate();
                _RewardText.text = I2.Loc.ScriptLocalization.Descriptions.Descriptions_WatchVideo;
            }
        }

        private void SetDoneButton(bool interactable)
        {
            // Existing listeners are removed first, so that switching state many times leaves
            // exactly one handler.
            _DoneButton.onClick.RemoveAllListeners();

            if (interactable)
            {
                _ButtonIconImage.gameObject.Activate();
                _DoneButton.GetComponentInChildren<Text>().text = I2.Loc.ScriptLocalization.Watch;
                _DoneButton.onClick.AddListener(WatchButtonClick);
            }
            else
            {
                _ButtonIconImage.gameObject.Deactivate();
                _DoneButton.GetComponentInChildren<Text>().text = I2.Loc.ScriptLocalization.Done;
                _DoneButton.onClick.AddListener(Back);
            }
        }

        public void WatchButtonClick()
        {
            // The ad check below still runs even after this close.
            if (GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining <= 0)
            {
                ScreenHolder.Instance.CloseLastPopup();
            }

            if (!AdsHelper.Instance.RewardedVideo.IsReady())
            {
                AnalyticsHelper.LogEvent("99_RewardedVideo", "Watch video click with no fill", " videos reaminig_" + GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining);
                // The popup stays open and only shows the message, so the player can try again.
                _RewardText.text = I2.Loc.ScriptLocalization.Get("Sorry no videos avaliable now") + ".";
            }
            else
            {
                // The callback only records the outcome; the reward is handled in Update.
                AdsHelper.Instance.RewardedVideo.Show(success =>
                {
                    adSucceeded = success;
                    return;
                });
                AnalyticsHelper.LogEvent("99_RewardedVideo", "Watch video click", " videos reaminig_" + GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining);
            }
        }

        void Update()
        {
            // The countdown text is refreshed every frame while the bonus timer exists and has not
            // expired.
            if (TimeManager.Instance.NotExistsOrExpired(GameConstants.BONUS_VIDEO_TIMER_KEY) == false)
            {
                _Timer.text = DateTimeHelper.FormatTimeIntervalCountDown(TimeManager.Instance.GetTimerInfo(GameConstants.BONUS_VIDEO_TIMER_KEY)._ExpirateDateTime);
            }
            
            if (adSucceeded)
            {
                // The flag is cleared first, so one successful ad grants exactly one reward.
                adSucceeded = false;
                ScreenHolder.Instance.CloseLastPopup();
                AnalyticsHelper.LogEvent("VideoAdd", "VideoViewed", string.Empty);


                // At least one unlocked boost type is needed: with an empty array Range(0, 0)
                // returns 0 and the index throws.
                var boostTypesUnlocked = GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked.ToArray();
                // Integer Random.Range excludes its upper bound, so the bonus is 2 or 3.
                var boostbonus = new BoostBonus() {_BoostBoostType = boostTypesUnlocked[UnityEngine.Random.Range(0,boostTypesUnlocked.Length)],Value = UnityEngine.Random.Range(2,4)};

                GameModel.Instance._GameState._TicTacToeGameState._Boosts[boostbonus._BoostBoostType] += boostbonus.Value;
                GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining--;
                GameModel.Instance.Save();

                // Reaching zero starts the cooldown that OnEnable checks later.
                if (GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining <= 0)
                {
                    TimeManager.Instance.CreateTimer(GameConstants.BONUS_VIDEO_TIMER_KEY, GameConstants.BONUS_VIDEO_TIMER_VALUE);
                }
                // The bonus is passed on to the reward popup, which shows its type and amount.
                ScreenHolder.Instance.ShowScreen(ScreenIds.VideoWatchedPopup,boostbonus);
            }
        }
    }
}
