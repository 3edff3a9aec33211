/*
 * A button that shows the player's rank counter and league medal, read from
 * GameModel.Instance._LeaderboardState. SetActive refreshes both values and toggles the object.
 * OnEnable refreshes them again whenever a button that was switched on is shown again.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using System;
using Assets.NordeDor.Unity.Framework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen {
    public class LeagueRankButtonScript : ButtonScript {
        public LeagueImageScript _LeagueImage;
        public CountingTextAnimation _RankText;
        public Image _Advance;
        /// <summary>
        /// Remembers whether SetActive last switched the button on, so OnEnable only refreshes
        /// buttons that were activated that way.
        /// </summary>
        private Boolean m_Active;



        public void SetActive(bool active, Boolean animateRank = true) {
            if (active) {
                _RankText.SetNewCount(GameModel.Instance._LeaderboardState._Player._Rank, animateRank);
                _LeagueImage.SetLeague(GameModel.Instance._LeaderboardState._League);
            }

            gameObject.SetActive(active);
            m_Active = active;
        }

        public void SetAdvance(Boolean advanced) {
            // The advance image is optional, and this Unity null check skips it when unassigned.
            if (_Advance) {
                _Advance.gameObject.SetActive(advanced);
            }
        }

        private void OnEnable() {
            if (m_Active) {
                // m_Active is always true here, so the rank change is always animated.
                _RankText.SetNewCount(GameModel.Instance._LeaderboardState._Player._Rank, m_Active);
                if (_LeagueImage.GetLeague() != GameModel.Instance._LeaderboardState._League) {
                    _LeagueImage.SetLeague(GameModel.Instance._LeaderboardState._League);
                }
            }
        }
    }
}
