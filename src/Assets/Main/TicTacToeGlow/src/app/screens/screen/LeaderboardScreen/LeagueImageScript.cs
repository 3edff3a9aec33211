/*
 * Shows a league's medal sprite and, when a background material is assigned, applies that league's
 * material setup. Both arrays are indexed by GetLeagueIndex, which maps Starting through Diamond
 * to 0 to 5 and any other league to 0. SetLeague does nothing when the league is already the
 * stored one.
 */
using Assets.External_Assets.DORDELIX;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen {
    public class LeagueImageScript : MonoBehaviour {
        public Sprite[] _MedalsSprites;
        public DynamicMaterialSetup[] _BackgroundDynamicSetup;

        public Image _Image;
        public DynamicMaterial _BackgroundMaterial;

        private LeaderboardLeague m_league;

        public void SetLeague(LeaderboardLeague league) {
            if (m_league != league) {
                _Image.sprite = _MedalsSprites[GetLeagueIndex(league)];
                SetBackground(league);
                m_league = league;
            }
        }

        /// <summary>
        /// Both _MedalsSprites and _BackgroundDynamicSetup need six entries in this order.
        /// </summary>
        private int GetLeagueIndex(LeaderboardLeague league) {
            switch (league) {
                case LeaderboardLeague.Starting:
                    return 0;
                case LeaderboardLeague.Bronze:
                    return 1;
                case LeaderboardLeague.Silver:
                    return 2;
                case LeaderboardLeague.Gold:
                    return 3;
                case LeaderboardLeague.Platinum:
                    return 4;
                case LeaderboardLeague.Diamond:
                    return 5;
                default:
                    return 0;
            }
        }

        public void SetBackground(LeaderboardLeague league) {
            // With no material assigned, only the medal sprite changes.
            if (_BackgroundMaterial != null) {
                DynamicMaterialSetup setup = _BackgroundDynamicSetup[GetLeagueIndex(league)];
                setup.Setup(_BackgroundMaterial);
            }
        }

        public LeaderboardLeague GetLeague() {
            return m_league;
        }
    }
}
