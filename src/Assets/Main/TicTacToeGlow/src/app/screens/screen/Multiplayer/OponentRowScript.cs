/*
 * Drives one opponent row in the multiplayer list. Start labels the board size and the win length
 * from _BoardData, and RandomPlayer fills the row with an icon, a name and, when the leaderboard
 * is active, a rank and a league near the player's own. The play action is attached from outside
 * through AddListener, and GetUsername and GetIcon read back whatever the row currently shows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Assets.Main.TicTacToeGlow.src.app.model;
using Nordedor.Framework.Utils.Extensions;
using I2.Loc;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.Main.TicTacToeGlow.src.app.ui;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer
{
    public class OponentRowScript : MonoBehaviour
    {
        public Text _OponentName;
        public Text _BoardText;
        public GameObject _Rank;
        public Text _RankText;
        public LeagueImageScript _League;
        public Button _PlayButton;
        public PlayerIconScript _PlayerIcon;

        public game.BoardMetadata _BoardData;
        public StaticSymbolsToWinPanelScript _SymbolsToWin;
        // Use this for initialization  
        void Start()
        {
            // The format repeats its first argument, so a _DimensionX of 3 shows "3x3".
            _BoardText.text = string.Format("{0}x{0}", _BoardData._DimensionX, _BoardData._SymbolsToWin);
            _SymbolsToWin.SetSymbolsToWin(_BoardData._SymbolsToWin, game.Tile.TYPE_CIRCLE, new Vector2(22, 22), false);
        }

        public void AddListener(UnityAction playAction)
        {
            _PlayButton.onClick.AddListener(playAction);
        }

        public void RandomPlayer()
        {
            _PlayerIcon.SetIconOverride(1);
            _OponentName.text = game.leaderboard.LeaderboardHelper.GetUsername();
            if (GameModel.Instance._GameState._LeaderboardActive)
            {
                _Rank.Activate();
                // The rank is drawn from five below to five above the player's rank, clamped to
                // 1..50. The int Random.Range excludes its upper bound, so rank 3 gives Range(1,
                // 8), which is 1 to 7, and rank 48 gives Range(43, 50), which is 43 to 49.
                _RankText.text = Random.Range(GameModel.Instance._LeaderboardState._Player._Rank - 5 >= 1 ? GameModel.Instance._LeaderboardState._Player._Rank - 5 : 1,
                    GameModel.Instance._LeaderboardState._Player._Rank + 5 <= 50 ? GameModel.Instance._LeaderboardState._Player._Rank + 5 : 50).ToString();
                // About one time in twenty, the row shows the next league up instead of the
                // player's league.
                _League.SetLeague(Random.value > 0.95f ? NextLeague() : GameModel.Instance._LeaderboardState._League);
            }
            else
            {
                _Rank.Deactivate();
            }
        }

        private static LeaderboardLeague NextLeague()
        {
            // Steps up one league, but when the next league would be Final it returns the current
            // league instead.
            return GameModel.Instance._LeaderboardState._League + 1 == LeaderboardLeague.Final
                ? GameModel.Instance._LeaderboardState._League
                : GameModel.Instance._LeaderboardState._League + 1;
        }

        public string GetUsername()
        {
            return _OponentName.text;
        }

        public int GetIcon()
        {
            return _PlayerIcon._IconSelected;
        }
    }
}
