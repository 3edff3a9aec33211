/*
 * Labels a league separator row. It composes three localized terms, so a promotion row reads as
 * the localized "Players Move Up to", then the league, then "League". The league name is looked up
 * with the enum member's name as the term key, so each league needs a term of that name. The same
 * league also picks the row's background sprite and text color.
 */
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen {
    public class LeagueRowScript : MonoBehaviour {
        public int _Id;
        public Image _Background;
        public Text _LeagueLabelText;
        public Sprite[] _Images;

        /// <summary>
        /// A move outside the three cases keeps the previous text, but still updates background and
        /// color.
        /// </summary>
        public void SetLeagueMoveText(LeaderboardMove move, LeaderboardLeague league) {
            switch (move) {
                case LeaderboardMove.Up:
                    _LeagueLabelText.text =
                        $"{ScriptLocalization.Get("Players Move Up to")} {ScriptLocalization.Get(league.ToString())} {ScriptLocalization.Get("League")}";
                    break;
                case LeaderboardMove.Stay:
                    _LeagueLabelText.text =
                        $"{ScriptLocalization.Get("Players Stay in")} {ScriptLocalization.Get(league.ToString())} {ScriptLocalization.Get("League")}";
                    break;
                case LeaderboardMove.Down:
                    _LeagueLabelText.text =
                        $"{ScriptLocalization.Get("Players Move Down to")} {ScriptLocalization.Get(league.ToString())} {ScriptLocalization.Get("League")}";
                    break;
            }

            SetLeagueBackground(league);
            _LeagueLabelText.color = GetColor(league);
        }

        /// <summary>
        /// Every listed league maps to an explicit color, and any other league falls back to
        /// Color.white.
        /// </summary>
        private Color GetColor(LeaderboardLeague league) {
            switch (league) {
                case LeaderboardLeague.Starting:
                    return new Color(255f / 255f, 255f / 255f, 255f / 255f);
                case LeaderboardLeague.Bronze:
                    return new Color(255f / 255f, 255f / 255f, 255f / 255f);
                case LeaderboardLeague.Silver:
                    return new Color(255f / 255f, 255f / 255f, 255f / 255f);
                case LeaderboardLeague.Gold:
                    return new Color(255f / 255f, 255f / 255f, 255f / 255f);
                case LeaderboardLeague.Platinum:
                    return new Color(255f / 255f, 255f / 255f, 255f / 255f);
                case LeaderboardLeague.Diamond:
                    return new Color(255f / 255f, 255f / 255f, 255f / 255f);
                default:
                    return Color.white;
            }
        }

        /// <summary>
        /// _Images needs six sprites, ordered Starting to Diamond. Any other league, such as Final,
        /// leaves the current sprite unchanged.
        /// </summary>
        public void SetLeagueBackground(LeaderboardLeague league) {
            switch (league) {
                case LeaderboardLeague.Starting:
                    _Background.sprite = _Images[0];
                    break;
                case LeaderboardLeague.Bronze:
                    _Background.sprite = _Images[1];
                    break;
                case LeaderboardLeague.Silver:
                    _Background.sprite = _Images[2];
                    break;
                case LeaderboardLeague.Gold:
                    _Background.sprite = _Images[3];
                    break;
                case LeaderboardLeague.Platinum:
                    _Background.sprite = _Images[4];
                    break;
                case LeaderboardLeague.Diamond:
                    _Background.sprite = _Images[5];
                    break;
            }
        }
    }
}
