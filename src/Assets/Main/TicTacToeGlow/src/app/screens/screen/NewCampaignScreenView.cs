/*
 * Campaign map screen. It scrolls a mission slider to a mission, opens the level popup for a
 * chosen level, and reacts when the player returns after finishing a mission. Start clears the
 * pending level and jumps to the first mission that has an unlocked, uncompleted level. OnEnable
 * re-centres on the pending level's mission, or on mission 1 when the scroller has no active
 * mission. Init treats a single parameter as a completed mission id, and two parameters turn on
 * progress-line animation for OnEnable. ShowLevel stores the chosen level in the game state, where
 * LevelPopupScript.PlayLevel later reads it.
 */
using System;
using System.Linq;
using Assets.Ads.Models.Enums;
using Assets.Main.Common.src;
using Assets.Main.Common.src.GameModels;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.NewCampaingScreen;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.app.ui.scroller;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.TimeManazment;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    public class NewCampaignScreenView : FadeableScreenView {

        public Button CustomButton;

        public TicTacToeMissionScroller _MissionsScroller;
        public LevelPopupScript _LevelPopup;
        public LeagueRankButtonScript _ButonScript;

        public ClickGuideAnimate _ClickOnboardingGuide;

        public Button _VideoButton;

        public ScrollSlider _Slider;

        private bool m_animateProgress;

        protected void Start()
        {
            // With the pending level cleared, later OnEnable calls fall back to the scroller's
            // active mission until ShowLevel stores a new level.
            GameModel.Instance._GameState._TicTacToeGameState._PlayLevel = null;

            CustomButton.onClick.AddListener(delegate
            {
                FadeScreen(ScreenIds.CustomSinglePlayerScreen, ScreenIds.GetCampaingScreen());
            });
            
            _ButonScript.AddListener(() =>
            {
                // Players with no leaderboard score are sent to the screen asking them to play
                // more games instead of the leaderboard.
                FadeScreen(!LeaderboardHelper.HasLeaderboradScore() ? ScreenIds.PlaySomeGamesScreen : ScreenIds.LeaderboardScreen, ScreenIds.GetCampaingScreen(), true);
            });

            // If no mission has an unlocked, uncompleted level, FirstOrDefault returns null and
            // the slider stays where OnEnable left it.
            Mission firstAvailableNotCompletedMission = GameModel.Instance._GameState._TicTacToeGameState._MissionStats.FirstOrDefault(x => x._Levels.Any(y => y._IsLocked == false && y._Completed == false));
            if(firstAvailableNotCompletedMission != null)
            {
                this.SetActiveMission(firstAvailableNotCompletedMission._ID);
            }


        }

        public override void Back()
        {
            // Back closes an open level popup first. Only when no popup is open does it leave,
            // showing the ad 0.05 seconds after the fade starts.
            if (_LevelPopup._Visible)
            {
                _LevelPopup.Close();
            }
            else
            {
                TimeoutSingleton.Add(.05f, () =>
                {
                    AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
                });
                FadeScreen(ScreenIds.MainMenuScreen);
            }
        }

        public void VideoButtonClick()
        {
            AnalyticsHelper.LogEvent("99_RewardedVideo", "Video button click", string.Empty);
            ScreenHolder.Instance.ShowScreen(ScreenIds.WatchVideoPopup);
        }

        void OnEnable()
        {
            if (GameModel.Instance._GameState._TicTacToeGameState._PlayLevel != null)
            {
                SetActiveMission(GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._Mission, m_animateProgress);
            }
            else if (this._MissionsScroller._ActiveMission == null)
            {
                // Mission ids start at 1. SetActiveMission converts them to a zero-based slider
                // group.
                SetActiveMission(1);
            }
        }

        void OnDisable()
        {
            if (_LevelPopup._Visible)
            {
                _LevelPopup.Close();
            }
        }

        public override void Init(object[] initParams)
        {
            base.Init();
            // Unity's object-to-bool test is false for a missing or destroyed mission, so the line
            // flag is reset only on a live one.
            if(this._MissionsScroller._ActiveMission)
            {
                this._MissionsScroller._ActiveMission._AnimateLine = false;
            }

            // A single parameter must be an int mission id, or the cast throws.
            if (initParams.Length == 1)
            {
                this.CompletedMission((int)initParams[0]);
            }

            m_animateProgress = initParams.Length == 2;

            if (GameModel.Instance._GameState._TicTacToeGameState._TriggerOnBoardingTutorial)
            {
                _ClickOnboardingGuide.StartAnimation();
                GameModel.Instance.Save();
            }
            else
            {
                _ClickOnboardingGuide.Deactivate();
            }

            // The video button appears only when the count of unlocked boost types equals the
            // number of BoostType values.
            if (GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked.Count == Enum.GetValues(typeof (BoostType)).Length)
            {
                _VideoButton.gameObject.Activate();
            }
        }

        /// <summary>
        /// Delays are counted from this call. At 3 seconds the slider moves to the mission with
        /// line animation. At 3.7 seconds the popup opens for level 1 of that mission, marked as AI
        /// play.
        /// </summary>
        public void CompletedMission(int missionId)
        {
            Log.Debug("Recieve callback");
            TimeoutSingleton.Add(3f, () =>
            {
                this.SetActiveMission(missionId, true);
            });
            TimeoutSingleton.Add(3.7f, () =>
            {
                TicTacToeGameLevelSetup level = new TicTacToeGameLevelSetup();
                level._AiPlay = true;
                level._Mission = missionId;
                level._LevelDefinition = GameSettings.GetLevelDefinition(missionId, 1);

                this.ShowLevel(level);
            });
        }

        /// <summary>
        /// Ends the onboarding tutorial and stores the level as the pending level that PlayLevel
        /// uses. The displayed number is the count of levels in earlier missions plus this level's
        /// id; for example, 10 earlier levels and id 3 show 13. No popup is shown when the mission
        /// stats have no entry for the level.
        /// </summary>
        public void ShowLevel(TicTacToeGameLevelSetup levelClicked) {
            GameModel.Instance._GameState._TicTacToeGameState._TriggerOnBoardingTutorial = false;
            _ClickOnboardingGuide.Deactivate();
            GameModel.Instance._GameState._TicTacToeGameState._PlayLevel = levelClicked;
            Level levelStats = GameModel.Instance._GameState._TicTacToeGameState._MissionStats
                .GetLevelStats(levelClicked._Mission, levelClicked._LevelDefinition._LevelId);
            AnalyticsHelper.LogEvent("Level Play", "Level " + GameModel.Instance._GameState._TicTacToeGameState._PlayLevel.GetLevelNumber(), "Show popup");
            if (levelStats != null)
            {
                _LevelPopup.SetDefinitions(GameModel.Instance.GetLevelsCountBeforeMission(levelClicked._Mission)+ levelClicked._LevelDefinition._LevelId, levelClicked._LevelDefinition);
                _LevelPopup.SetWins(levelClicked._LevelDefinition._WinsRequired, levelStats._Completed);
                _LevelPopup.SetStars(levelStats._Stars);
                _LevelPopup.Display();
            }
        }

        public void SetActiveMission(int missionId, bool animate = false)
        {
            this._Slider.GoToGroup(missionId - 1);
            if(_MissionsScroller._ActiveMission) this._MissionsScroller._ActiveMission._AnimateLine = animate;
        }
    }
}
