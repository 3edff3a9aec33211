/*
 * Counts boost uses and games played during one session in memory and reports them through
 * AnalyticsHelper when ProcessLogsOnSessionEnd runs. Boost counts are cleared after reporting,
 * while _LevelsPlayed is not. The campaign and overall figures are read from GameModel.Instance,
 * so that must be set by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.Common.src;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    public class SessionLog
    {
        //🗿Properties ==============
        //▶public ==============
        public int _LevelsPlayed;
        //▶protected ==============
        //▶private ==============
        public Dictionary<BoostType, int> _BoostUses = new Dictionary<BoostType, int>();

        //🗿Methods ==============
        //▶public ==============

        /// <summary>
        /// When boost used
        /// </summary>
        public void AppendBoostUse(BoostType type)
        {
            // A type's first use in the session adds it with a count of 1.
            if (_BoostUses.ContainsKey(type))
            {
                _BoostUses[type]++;
            }
            else
            {
                _BoostUses.Add(type, 1);
            }
        }

        /// <summary>
        /// Logs the boost uses of this session and clears them
        /// </summary>
        public void FlushAndLogBoostUses()
        {
            // One count event is sent per boost type used this session. Clearing happens after the
            // loop, so the dictionary is not changed while it is being read.
            foreach (BoostType key in _BoostUses.Keys)
            {
                AnalyticsHelper.LogCount("Boost Session Uses", key.ToString(), _BoostUses[key]);
            }
            _BoostUses.Clear();
        }

        
        public void LogCampaignProgress()
        {
            // A non-null play level means a campaign level is in progress when the session ends.
            var currentLevel = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel;

            if (currentLevel != null)
            {
                AnalyticsHelper.LogEvent("Application quit on level", "Level " + currentLevel.GetLevelNumber(), "");
            }
        }

        public void LogGamesCount()
        {
            AnalyticsHelper.LogCount("Games Played", "Session", _LevelsPlayed);
            try
            {
                // The overall total sums wins, draws and losses across the singleplayer difficulty
                // records only. Any failure, such as null statistics, is reported as an exception
                // instead of ending the session logging.
                AnalyticsHelper.LogCount("Games Played", "Overall",
                    GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.Sum(
                        x => x.Value._Wins + x.Value._Draws + x.Value._Loses));
            }
            catch (Exception ex)
            {
                AnalyticsHelper.LogException("Failed to log games count overall : " + ex.Message, false);
            }
        }


        /// <summary>
        /// Boost counts are sent and cleared first, then the campaign position, then the game
        /// counts.
        /// </summary>
        public void ProcessLogsOnSessionEnd()
        {
            FlushAndLogBoostUses();
            LogCampaignProgress();
            LogGamesCount();
        }

        //▶protected ==============
        //▶private ==============
    }
}
