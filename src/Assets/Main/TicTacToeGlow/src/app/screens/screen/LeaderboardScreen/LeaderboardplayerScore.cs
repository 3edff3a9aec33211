/*
 * Builds the scrolling leaderboard list from the LeaderboardVO that the parent
 * LeaderboardScreenView supplies, and keeps it in step with that data. RedrawBoard only sets
 * flags; clearing _IsLeaderboardUpToDate makes the next Update call RefreshLeaderboard.
 * RefreshLeaderboard reuses pooled row objects keyed by list index, inserts up to three league
 * separator rows, fills every score row, finds the local player's row and passes it to the
 * FollowingComponentScript, then scrolls the content panel. Start must run before any refresh,
 * because it creates the pools and reads the row height from the prefab.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Nordedor.Framework.UnityComponents;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen {
public class LeaderboardplayerScore : MonoBehaviour {
        public GameObject _PlayerScorePrefab;
        public GameObject _LeagueRowPrefab;
        public GameObject _LeaderboardBoard;
        public FollowingComponentScript _folowingClick;
        public Image _Loadingimmage;
        public Sprite[] _Arows;
        public RectTransform _ContentPanel;
        /// <summary>
        /// When false, Update rebuilds the board on the next frame. RefreshLeaderboard sets it back
        /// to true.
        /// </summary>
        public bool _IsLeaderboardUpToDate;

        private LeaderboardVO m_leaderboard;
        /// <summary>
        /// Pools that grow but are never destroyed. Score rows are found by list index and
        /// separators by id 1 to 3, and both are reused on later refreshes.
        /// </summary>
        private List<PlayerScoreRowScript> m_LeaderBoardRows;
        private List<LeagueRowScript> m_LeagueRows;
        /// <summary>
        /// The prefab's preferred row height, which ScrollToposition uses to turn a rank into a
        /// scroll offset.
        /// </summary>
        private float m_rowHeight;
        /// <summary>
        /// The panel's resting offset, valid once m_startingPositionCaptured is true.
        /// </summary>
        private float m_startingPosition;
        private bool m_startingPositionCaptured;
        private bool m_animate;
        private bool m_firstDraw;

        public void Start() {
            LayoutElement layoutElement = _PlayerScorePrefab.GetComponent<LayoutElement>();
            m_rowHeight = layoutElement.preferredHeight;
            m_LeaderBoardRows = new List<PlayerScoreRowScript>();
            m_LeagueRows = new List<LeagueRowScript>();
            m_firstDraw = true;
        }

        /// <summary>
        /// Passing false schedules a rebuild and hides the follower until RefreshLeaderboard shows
        /// it again at the end.
        /// </summary>
        public void RedrawBoard(Boolean isUpTodate, Boolean animate) {
            _IsLeaderboardUpToDate = isUpTodate;
            m_animate = animate;
            if (isUpTodate) {
                _folowingClick.Show();
            } else {
                _folowingClick.Hide();
            }
        }

        private void RefreshLeaderboard() {
            Log.Debug("Refreshing board rendering ...");
            m_leaderboard = GetComponentInParent<LeaderboardScreenView>().GetLeaderboard();
            PlayerScoreRowScript focusPlayer = null;

            int i = 0;
            foreach (PlayerScoreVO item in m_leaderboard._Players) {
                // Separators go before index 0 (promotion to League + 1), before index 3 (stay),
                // and before index Count - 3 (relegation to League - 1). With 10 players they land
                // before rows 0, 3 and 7. New objects are appended last in the hierarchy, so this
                // order is fixed by the first build.
                if (i == 0)
                    CreateLeagueSeparator(1, LeaderboardMove.Up, m_leaderboard._League + 1);
                if (i == 3)
                    CreateLeagueSeparator(2, LeaderboardMove.Stay, m_leaderboard._League);
                if (i == m_leaderboard._Players.Count - 3)
                    CreateLeagueSeparator(3, LeaderboardMove.Down, m_leaderboard._League - 1);
                PlayerScoreRowScript scoreRow = CreateScoreRow(i);
                SetupRow(scoreRow, item);

                // The top three rows get the advance marker, unless the league above is Final.
                if (i <= 2 && m_leaderboard._League + 1 != LeaderboardLeague.Final) {
                    scoreRow.Advance(true);
                }

                // The player's row is matched by id and username, not by rank or score.
                if (item.Equals(m_leaderboard._Player)) {
                    focusPlayer = scoreRow;
                    // While animating, the row's panel is hidden. On later animated draws the
                    // whole row is deactivated, and the first animated draw only clears
                    // m_firstDraw.
                    if (m_animate) {
                        scoreRow.Hide();
                        if (!m_firstDraw) {
                            scoreRow.gameObject.SetActive(false);
                        } else {
                            m_firstDraw = false;
                        }
                    } else {
                        // Without animation the follower is attached right away. With animation it
                        // is attached after the layout rebuild below.
                        _folowingClick.SetObjectToFollow(focusPlayer, m_leaderboard._Player._Move, m_animate);
                    }
                }
                i++;
            }
            // Set before scrolling so that Update does not start another rebuild.
            _IsLeaderboardUpToDate = true;
            ScrollToposition();
            LayoutRebuilder.ForceRebuildLayoutImmediate(_LeaderboardBoard.GetComponent<RectTransform>());
            if (m_animate) {
                _folowingClick.SetObjectToFollow(focusPlayer, m_leaderboard._Player._Move, m_animate);
            }
            _folowingClick.Show();
        }

        private void ScrollToposition() {
            // Caches the content offset on the first call, so later scrolls are measured from the
            // same base.
            if (!m_startingPositionCaptured) {
                m_startingPosition = _ContentPanel.anchoredPosition.y;
                m_startingPositionCaptured = true;
            }
            // Players ranked above 5 are scrolled down by rank times row height. For example, rank
            // 8 with a 100-unit row gives start + 800. Ranks up to 5 return to the start.
            if (m_leaderboard._Player._Rank > 5) {
                Vector2 newPosition;
                Vector2 anchoredPosition = _ContentPanel.anchoredPosition;
                newPosition = new Vector2(anchoredPosition.x, m_startingPosition + (m_leaderboard._Player._Rank * m_rowHeight));
                _ContentPanel.anchoredPosition = newPosition;
            } else {
                Vector2 pos = new Vector2(_ContentPanel.anchoredPosition.x, m_startingPosition);
                _ContentPanel.anchoredPosition = pos;
            }
        }

        private void CreateLeagueSeparator(int id, LeaderboardMove up, LeaderboardLeague leaderboardLeague) {
            // Each id keeps one separator object, created on first use and relabelled afterwards.
            LeagueRowScript leagueRaw = m_LeagueRows.FirstOrDefault(x => x._Id == id);
            if (leagueRaw == null) {
                GameObject rowGO = Instantiate(_LeagueRowPrefab);
                rowGO.transform.SetParent(_LeaderboardBoard.transform, false);
                leagueRaw = rowGO.GetComponent<LeagueRowScript>();
                leagueRaw._Id = id;
                m_LeagueRows.Add(leagueRaw);
            }

            leagueRaw.SetLeagueMoveText(up, leaderboardLeague);
            // A separator is hidden when its target league is NotSpecified or Final. The stay
            // separator (id 2) is also hidden when the league above is Final.
            if (leaderboardLeague == LeaderboardLeague.NotSpecified || leaderboardLeague == LeaderboardLeague.Final || (leaderboardLeague + 1) == LeaderboardLeague.Final && id == 2) {
                leagueRaw.gameObject.SetActive(false);
            } else {
                leagueRaw.gameObject.SetActive(true);
            }

            // In the league just below Final, the top separator is shown again, relabelled as
            // staying in the current league.
            if (leaderboardLeague == LeaderboardLeague.Final && id == 1) {
                leagueRaw.SetLeagueMoveText(LeaderboardMove.Stay, leaderboardLeague - 1);
                leagueRaw.gameObject.SetActive(true);
            }
        }

        private void SetupRow(PlayerScoreRowScript row, PlayerScoreVO player) {
            row._PlayerRankText.text = player._Rank.ToString();
            row._PlayerUsernameText.text = player._Username;
            row._PlayerScoreText.text = player._Score.ToString();
            // Positive means the player climbed. Previous 7 and now 4 gives 3, shown in green,
            // while zero or negative is shown in red.
            int move = (player._PreviousRank - player._Rank);
            row._PlayerMoveText.text = move.ToString();
            row._PlayerMoveText.color = move > 0 ? Color.green : Color.red;
            row._MoveImmage.sprite = GetSprite(player._Move);

            if (player._Move.Equals(LeaderboardMove.Stay)) {
                // The stay arrow is squashed and its number cleared. ClearRow restores the scale,
                // because rows are reused.
                row._MoveImmage.transform.localScale = new Vector3(0.4f, 0.2f, 1f);
                row._PlayerMoveText.text = string.Empty;
            }
        }

        /// <summary>
        /// _Arows must hold at least three sprites, in the order down, up, stay.
        /// </summary>
        private Sprite GetSprite(LeaderboardMove move) {
            switch (move) {
                case LeaderboardMove.Up:
                    return _Arows[1];
                case LeaderboardMove.Down:
                    return _Arows[0];
                default:
                    return _Arows[2];
            }
        }

        /// <summary>
        /// The row's _Id is its list index. A reused row is reset before it is filled.
        /// </summary>
        private PlayerScoreRowScript CreateScoreRow(int count) {
            PlayerScoreRowScript existing = m_LeaderBoardRows.FirstOrDefault(x => x._Id == count);
            if (existing != null) {
                ClearRow(existing);
                return existing;
            }
            GameObject rowGO = Instantiate(_PlayerScorePrefab);
            rowGO.name = "PlayerScoreRow" + count;
            // Passing false keeps the prefab's local layout values instead of its world position.
            rowGO.transform.SetParent(_LeaderboardBoard.transform, false);
            PlayerScoreRowScript playerScoreRowScript = rowGO.GetComponent<PlayerScoreRowScript>();
            playerScoreRowScript._Id = count;
            m_LeaderBoardRows.Add(playerScoreRowScript);
            return playerScoreRowScript;
        }

        private void ClearRow(PlayerScoreRowScript existing) {
            existing.Clear();
            existing._MoveImmage.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Polls the flag each frame, so one cleared flag leads to exactly one rebuild.
        /// </summary>
        public void Update() {
            if (!_IsLeaderboardUpToDate) {
                RefreshLeaderboard();
            }
        }
    }
}
