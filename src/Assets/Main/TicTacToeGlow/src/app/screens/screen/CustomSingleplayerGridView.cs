/*
 * Runs a single-player match against the computer on a custom grid, adding custom-mode behaviour
 * on top of the shared grid screen base. Init makes the human the circle and the computer the
 * opposite symbol, reads an optional game mod from the init parameters, hands setup to the base,
 * then fills the boost panel. ProcessWin, ProcessDraw and ProcessLose fill the game-over
 * parameters for their result; ProcessAditionalParams reads the _GameResult they set, and
 * ShowScreen opens the popup with replay, next and back listeners. m_predictWin tracks whether the
 * Inspector prediction is active, and the Rewind and BlackOut boosts consult it before acting.
 */
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.popup;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.Main.TicTacToeGlow.src.game.mechanics;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    public class CustomSingleplayerGridView : BaseGridView
    {
        /// <summary>
        /// Optional mod chosen on the setup screen; null means no mod. Set in Init and applied to
        /// the core in SetupGameMods.
        /// </summary>
        private GameMod m_gameMod;

        public override ScreenItem GetBackScreen()
        {
            return ScreenIds.CustomSinglePlayerScreen;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // When prediction is on as the screen becomes enabled, its effect and pressed button
            // are replayed so the UI matches that state.
            if (m_predictWin)
            {
                StartCoroutine(PredictionEnabled());
            }
        }

        /// <summary>
        /// Waits 0.2 seconds, then plays the Inspector effect starting at the boost panel's
        /// position and marks the Inspector button as pressed.
        /// </summary>
        private System.Collections.IEnumerator PredictionEnabled()
        {
            yield return new WaitForSeconds(0.2f);
            _sharedGridView._BoostsEffects.PlayEffect(BoostType.Inspector, new EffectOptions { _StartPosition = _sharedGridView._BoostPanel.transform.position });
            _sharedGridView._BoostPanel.GetBoostGraphic(BoostType.Inspector).PressedButton(true);
        }

        public override void OnClick(int x, int y)
        {
            // Runs the Inspector tile animation with no tiles before every move is passed to the
            // base, whether or not prediction is on.
            _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Inspector, null);
            base.OnClick(x, y);
        }

        public override void Back()
        {
            AdsHelper.Instance.Interstitial.Show(Assets.Ads.Models.Enums.InterestPosition.Basic);
            // Navigates back using the setup back screen when one is set, otherwise the campaign
            // screen.
            NavigateBack(GetBackScreen(), m_SetupBackScreen ?? ScreenIds.GetCampaingScreen());
        }

        protected override System.Action NextStageListener()
        {
            return NextStage;
        }

        protected override ScreenItem GetScreenName()
        {
            return ScreenIds.CustomSingleplayerGridScreen;
        }

        /// <summary>
        /// On a win, m_RewardFromLevel is added to experience and shown as _ScoreWin, the custom
        /// wins and win streak go up by one, and statistics and achievements are processed.
        /// Example: a reward of 30 adds 30 experience and the popup reports 30.
        /// </summary>
        protected override void ProcessWin(GameOverPopupParams gameOverParams)
        {
            AnalyticsHelper.LogEvent("Custom Singleplayer", "Win:Human", GetAnalyticstString());
            GameModel.Instance._GameState._Statistics._CustomSingleplayerWins++;
            GameModel.Instance._GameState.Experience += m_RewardFromLevel;
            gameOverParams._ScoreWin = m_RewardFromLevel;
            gameOverParams._PlayerAdvanced = LeaderboardHelper.ProcessLeadearboard();

            gameOverParams._GameResult = GameResult.Win;
            GameModel.Instance._GameState._Statistics._PlayerWinStreak += 1;

            gameOverParams._CanShowRateUs = RateUsMediator.Instance.CanRateUse();

            SaveStatictics();
            // Per-difficulty statistics are keyed by difficulty, the grid size as (height, width)
            // and the number of symbols needed to win.
            StatisticsHelper.SaveSingleplayerDifficultyStatistics(m_Difficuly, new Vector2(m_h, m_w), m_symbolsToWin, GameResult.Win);
            PopupHelper.ProcessAchievements();
        }

        protected override void ProcessDraw(GameOverPopupParams gameOverParams)
        {
            AnalyticsHelper.LogEvent("Custom Singleplayer", "Win:Draw", GetAnalyticstString());
            // A draw resets the win streak and grants no score; unlike a win it skips
            // SaveStatictics and achievement processing.
            GameModel.Instance._GameState._Statistics._PlayerWinStreak = 0;
            gameOverParams._ScoreWin = 0;
            StatisticsHelper.SaveSingleplayerDifficultyStatistics(m_Difficuly, new Vector2(m_h, m_w), m_symbolsToWin, GameResult.Draw);
            gameOverParams._GameResult = GameResult.Draw;
        }

        protected override void ProcessLose(GameOverPopupParams gameOverParams)
        {
            AnalyticsHelper.LogEvent("Custom Singleplayer", "Win:AI", GetAnalyticstString());
            // A loss is handled like a draw apart from the result value and its analytics label.
            GameModel.Instance._GameState._Statistics._PlayerWinStreak = 0;
            gameOverParams._ScoreWin = 0;
            gameOverParams._GameResult = GameResult.Lose;
            StatisticsHelper.SaveSingleplayerDifficultyStatistics(m_Difficuly, new Vector2(m_h, m_w), m_symbolsToWin, GameResult.Lose);
        }

        /// <summary>
        /// Next is always locked here. The win graphic is hidden on a draw; otherwise it shows the
        /// player's symbol on a win and the computer's on a loss.
        /// </summary>
        protected override void ProcessAditionalParams(GameOverPopupParams gameOverParams, int win)
        {
            gameOverParams._NextLocked = true;
            gameOverParams._UseWinGraphic = gameOverParams._GameResult != GameResult.Draw;
            gameOverParams._WinGraphic = DynamicSpritesHolder._Instance.GetPlaySymbol(gameOverParams._GameResult != GameResult.Win ? m_AISymbol : m_PlayerSymbol);
            // Width and height are padded to two digits. Example: a 3x3 grid needing 3 in a row
            // gives "Grid_Size_03_03_3_" followed by the difficulty.
            AnalyticsHelper.LogEvent("99_Custom_Progression", $"Grid_Size_{m_w:D2}_{m_h:D2}_{m_symbolsToWin}_{m_Difficuly}", $"{gameOverParams._GameResult}");
        }

        protected override void SetPlayers()
        {
            _sharedGridView._PlayerThumbnails.SetPlayer(GameModel.Instance._GameState._PlayerName, m_PlayerSymbol);
            _sharedGridView._PlayerThumbnails.SetOponent(I2.Loc.ScriptLocalization.Captions.Captions_Oponent, m_AISymbol);
        }

        private void NextStage()
        {
            FadeScreen(ScreenIds.SinglePlayerScreen);
        }

        /// <summary>
        /// Symbols and the mod are set before base.Init runs, so they are already in place during
        /// the base setup.
        /// </summary>
        public override void Init(object[] initParams)
        {
            m_PlayerSymbol = Tile.TYPE_CIRCLE;
            m_AISymbol = BoardHelper.ReverseSymbol(m_PlayerSymbol);
            // The mod is read only when there are at least eight init parameters; with fewer, the
            // game runs with no mod.
            if (initParams.Length > 7)
            {
                m_gameMod = (GameMod)initParams[7];
                AnalyticsHelper.LogTTTEvent("Custom Mode", m_gameMod != null ? m_gameMod.ToString() : "None", string.Empty);
            }
            else
            {
                m_gameMod = null;
                AnalyticsHelper.LogTTTEvent("Custom Mode", "None", string.Empty);
            }
            base.Init(initParams);
            // The boost panel is optional; without it no boosts are filled or shown.
            if (_sharedGridView._BoostPanel != null)
            {
                FillBoosts();
                _sharedGridView._BoostPanel.gameObject.Activate();
            }
        }

        /// <summary>
        /// The base setup runs first, then only the selected mod's type is registered with the
        /// core.
        /// </summary>
        protected override void SetupGameMods()
        {
            base.SetupGameMods();
            if (m_gameMod != null)
            {
                InGameCore.Instace.SetupGameMods(new GameModType[] { m_gameMod._Type });
            }
        }

        protected override void ShowScreen(GameOverPopupParams gameOverParams)
        {
            var currentScreen = ScreenHolder.Instance.ShowScreen(ScreenIds.CampaingGameOverPopup, GetBackScreen(), gameOverParams) as CamapingGameOverPopupView;
            // Replay clears m_predictWin before NewGame(false), so a new game starts with
            // prediction off. Next leads to NextStage and back leads to Back.
            currentScreen.Setlisteners(
                () =>
                {
                    m_predictWin = false;
                    NewGame(false);
                }
                , NextStageListener()
                , Back);
        }

        /// <summary>
        /// If prediction is active, its tile animation is reset first. The boost is then logged,
        /// its effect played, and the tiles returned by Rewind() animated.
        /// </summary>
        public void RewindBoostCallback()
        {
            if (m_predictWin)
            {
                _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Inspector, null);
            }
            LogBoostUse(BoostType.Rewind, "Custom");
            _sharedGridView._BoostsEffects.PlayEffect(BoostType.Rewind);
            _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Rewind, Rewind());
        }

        /// <summary>
        /// Follows the same order as the Rewind callback, using the tiles returned by BlackOut().
        /// </summary>
        public void BlackOutBoostCallback()
        {
            if (m_predictWin)
            {
                _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Inspector, null);
            }
            LogBoostUse(BoostType.BlackOut, "Custom");
            _sharedGridView._BoostsEffects.PlayEffect(BoostType.BlackOut);
            _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.BlackOut, BlackOut());
        }

        public void InspectorTurnOnCallback()
        {
            LogBoostUse(BoostType.Inspector, "Custom");
            InspectorTurnOn();
        }

        /// <summary>
        /// Maps each of the three supported boosts to its callback; any other boost type gets null.
        /// </summary>
        protected override UnityAction GetBoostAction(BoostType boost)
        {
            if (boost == BoostType.Rewind)
            {
                return RewindBoostCallback;
            }
            else if (boost == BoostType.Inspector)
            {
                return InspectorTurnOnCallback;
            }
            else if (boost == BoostType.BlackOut)
            {
                return BlackOutBoostCallback;
            }
            return null;
        }

        protected override void ProcessGameProgeress(bool newGame, int winsReuired = 0)
        {
            // The player's wins are shown first. Example: with the player as circle, 2 circle wins
            // and 1 cross win show as "2:1".
            _sharedGridView._WinScorePanelScript._WinsScore.text =
                m_PlayerSymbol == Tile.TYPE_CIRCLE ?
                    $"{InGameCore.Instace._WinStatistics._CircleWin}:{InGameCore.Instace._WinStatistics._CrossWin}" :
                    $"{InGameCore.Instace._WinStatistics._CrossWin}:{InGameCore.Instace._WinStatistics._CircleWin}";
        }

        protected override void LogStart()
        {
            AnalyticsHelper.LogEvent("Custom Singleplayer", "Start Level", $"Grid: {m_w}x{m_h} Dif: {m_Difficuly} Sym: {m_symbolsToWin}");
        }
    }
}
