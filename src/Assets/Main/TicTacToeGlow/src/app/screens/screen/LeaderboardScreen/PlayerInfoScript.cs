/*
 * Fills the player header: the localized league name and medal, the win streak count, and the
 * league countdown text.
 */
using System;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using I2.Loc;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen {
    public class PlayerInfoScript : MonoBehaviour {
        public Text _LeagueEndTime;
        public Text _LeagueLabel;
        public Text _PlayerLeagueText;
        public Text _PlayerWinStreakText;
        public LeagueImageScript _PlayerLeagueImage;

        /// <summary>
        /// Once SetLeague receives Final, nothing sets this back to true, so the countdown stays
        /// blank on this instance.
        /// </summary>
        private bool m_show_Countdown = true;

        void Start() {

        }

        void Update() {

        }

        public void SetLeague(LeaderboardLeague league) {
            _PlayerLeagueText.text = $"{ScriptLocalization.Get(league.ToString())} {ScriptLocalization.Get("League")}";
            _PlayerLeagueImage.SetLeague(league);
            // SetLeague must run before SetEndTime for this flag to affect the countdown.
            if (league == LeaderboardLeague.Final) {
                m_show_Countdown = false;
            }
        }

        public void SetWinStreak(int wins) {
            _PlayerWinStreakText.text = wins.ToString();
        }

        public void SetEndTime(DateTime endTime) {
            _LeagueEndTime.text = m_show_Countdown ? DateTimeHelper.FormatTimeIntervalDigital(endTime) : string.Empty;
        }
    }
}
