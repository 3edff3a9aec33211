/*
 * Builds the player profile panel: it fills the win, score and achievement texts from
 * `GameModel.Instance._GameState` and keeps one achievement widget per achievement Id in
 * `_AchievementsPanel`. It also swaps between showing the player name and editing it, and writes a
 * confirmed name back to saved state. `Awake` creates the two widget lists, so it must run before
 * `Init` or the achievement and board helpers. `Init` can be called each time the panel opens,
 * because the helpers reuse widgets that already exist and only refresh their data.
 */
using System.Collections.Generic;
using System.Linq;
using ArabicSupport;
using Assets.External_Assets.Utils;
using Assets.Main.Common.src;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.popup.Statistics;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer;
using Assets.Main.TicTacToeGlow.src.game.def;
using I2.Loc;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    public class PlayerScreenPanelScript : MonoBehaviour
    {
        public PlayerIconScript _PlayerIcon;
        public Button _EditNameButton;
        public Text _MultiplayerWinsText;
        public Text _TotalScoreText;
        public Text _SingleplayerWinsText;
        public Text _AchievmentsText;
        public InputField _PlayernameInput;
        public Text _PlayerNameText;
        public Text _EditNameNotEditing;
        public RectTransform _DetailedStatisticsPanel;
        public GameObject _StatisticsBoardPrefab;
        /// <summary>
        /// Index 1 is used for achievements in the `LeagueProgress` category and index 0 for every
        /// other category, so the array needs two entries once any league achievement exists.
        /// </summary>
        public GameObject[] _AchievementPrefab;
        public RectTransform _AchievementsPanel;

        /// <summary>
        /// Widgets already created for achievements, looked up by `_Achievement.Id` so a repeated
        /// `Init` refreshes them instead of adding new ones.
        /// </summary>
        private List<IMonoAchievment> m_achievements;
        private List<BoardScript> m_statisticsBoards;
        /// <summary>
        /// True while the input field is shown; each `EditName` call flips it and swaps which views
        /// are visible.
        /// </summary>
        private bool m_NameEdititing;


        public void Init()
        {
            this.gameObject.Activate();

            _MultiplayerWinsText.text =
                GameModel.Instance._GameState._Statistics._MultiplayerWins.ToString();
            _SingleplayerWinsText.text =
                GameModel.Instance._GameState._Statistics._SinglplayerWins.ToString();
            _TotalScoreText.text =
                GameModel.Instance._GameState.Experience.ToString();

            // The label reads the current unlocked count against the number of defined
            // achievements, so it changes as achievements unlock.
            _AchievmentsText.text = GetAchevmentLabel();

            LoadAchievements();
            _PlayerNameText.text = GameModel.Instance._GameState._PlayerName;
            _PlayerIcon.RefreshIcons();
        }

        public void Deactivate()
        {
            this.gameObject.Deactivate();
        }


        public void Awake()
        {
            m_statisticsBoards = new List<BoardScript>();
            m_achievements = new List<IMonoAchievment>();
        }

        /// <summary>
        /// Formats the uppercased localized word, the number of unlocked achievements and the total
        /// number of definitions; for example, 3 unlocked of 10 gives "ACHIEVEMENTS 3/10:".
        /// </summary>
        private string GetAchevmentLabel()
        {
            string label = string.Format(
                "{0} {1}/{2}:",
                ScriptLocalization.Achievements.ToUpper(),
                GameModel.Instance._GameState._Statistics._Achievments.Count(x => x.Unlocked),
                GameSettings._AchievmentDefs.Count);
            // The whole formatted label is reshaped only when the current language name is exactly
            // "Arabic", because the string comparison is case-sensitive.
            if (LocalizationManager.CurrentLanguage == "Arabic")
            {
                return ArabicFixer.Fix(label);
            }
            return label;
        }

        private void LoadAchievements()
        {
            foreach (var achievement in GameModel.Instance._GameState._Statistics._Achievments)
            {
                CreateAchievement(achievement);
            }
        }

        /// <summary>
        /// Looks up an existing widget by achievement Id and reuses it; otherwise it creates one
        /// from the category's prefab and caches it. In both cases `SetAchievement` pushes the
        /// current data, so a second `Init` with the same achievements only updates the display.
        /// </summary>
        private void CreateAchievement(Achievement achievement)
        {
            IMonoAchievment tmp;
            if (m_achievements.Any(x => x._Achievement.Id == achievement.Id))
            {
                tmp = m_achievements.First(x => x._Achievement.Id == achievement.Id);
            }
            else
            {
                var achievementObj =
                    Instantiate(_AchievementPrefab[achievement.Category == Category.LeagueProgress
                        ? 1
                        : 0]);

                // `SetParent` keeps the world transform by default, which can change the local
                // scale, so the scale is reset to 1 to match the panel.
                achievementObj.transform
                    .SetParent(_AchievementsPanel.transform);
                achievementObj.GetComponent<RectTransform>().localScale =
                    new Vector3(1.0f, 1.0f, 1.0f);
                tmp = achievementObj.GetComponent<IMonoAchievment>();
                m_achievements.Add(tmp);
            }

            tmp.SetAchievement(achievement);
        }

        /// <summary>
        /// Groups win statistics by board dimension and makes one board per distinct size, in
        /// ascending order; for example, entries with dimensions 4, 3 and 3 give a size-3 board
        /// with two entries and a size-4 board with one. Nothing happens when there are no
        /// statistics.
        /// </summary>
        private void LoadDetailedStatistics()
        {
            if (GameModel.Instance._GameState._Statistics._WinStatistics.Any())
            {
                AnalyticsHelper.LogEvent(
                    "Player Screen",
                    "Statistics Load",
                    string.Empty);
                var boardDimensions =
                    GameModel.Instance._GameState._Statistics._WinStatistics.Select(x =>
                            x._BoardDimension)
                        .Distinct()
                        .OrderBy(x => x);
                foreach (var boardSize in boardDimensions)
                {
                    CreateStatisticsBoard(boardSize,
                        GameModel.Instance._GameState._Statistics._WinStatistics
                            .Where(x => x._BoardDimension == boardSize).ToList());
                }
            }
        }



        /// <summary>
        /// Reuses a board with the same `_BoardSize` when there is one; otherwise it creates one
        /// under `_DetailedStatisticsPanel` and tags it with the size. `SetTable` then fills it
        /// with that size's statistics.
        /// </summary>
        private BoardScript CreateStatisticsBoard(int size,
            List<WinStatistics> stats)
        {
            BoardScript tmpBs;
            if (m_statisticsBoards.Any(x => x._BoardSize == size))
            {
                tmpBs = m_statisticsBoards.First(x => x._BoardSize == size);
            }
            else
            {
                var newBoard = Instantiate(_StatisticsBoardPrefab);
                newBoard.transform
                    .SetParent(_DetailedStatisticsPanel.transform);
                newBoard.GetComponent<RectTransform>().localScale =
                    new Vector3(1.0f, 1.0f, 1.0f);
                tmpBs = newBoard.GetComponent<BoardScript>();
                tmpBs._BoardSize = size;
            }

            tmpBs.SetTable(size, stats);
            m_statisticsBoards.Add(tmpBs);
            return tmpBs;
        }


        protected void Start()
        {
            _EditNameButton.onClick.AddListener(EditName);
        }

        /// <summary>
        /// The first press opens the editor with the stored name. The second press commits the name
        /// to the game state and saves it; when the leaderboard is active, it also copies the name
        /// into the leaderboard player and saves that. It then restores the read-only views and
        /// refreshes the shared navigation panel so that panel shows the new name.
        /// </summary>
        public void EditName()
        {
            if (m_NameEdititing)
            {
                GameModel.Instance._GameState._PlayerName = _PlayernameInput.text;

                GameModel.Instance.Save();

                if (GameModel.Instance._GameState._LeaderboardActive)
                {
                    GameModel.Instance._LeaderboardState._Player._Username =
                        _PlayernameInput.text;
                    GameModel.Instance.SaveLeaderboard();
                }

                m_NameEdititing = false;
                _PlayerNameText.text = _PlayernameInput.text;
                _PlayerNameText.gameObject.Activate();
                _PlayernameInput.gameObject.Deactivate();
                _EditNameNotEditing.gameObject.Activate();

                PlayerAndNavigationPanelScript._Instance.Refresh();
            }
            else
            {
                m_NameEdititing = true;
                _PlayernameInput.text = GameModel.Instance._GameState._PlayerName;
                _PlayerNameText.gameObject.Deactivate();
                _PlayernameInput.gameObject.Activate();
                _EditNameNotEditing.gameObject.Deactivate();
                // Selecting the field and activating it gives it focus at once, so the player can
                // type without tapping it again.
                _PlayernameInput.Select();
                _PlayernameInput.ActivateInputField();
            }
        }

        /// <summary>
        /// Writes the changed value back to the field, reshaping it first when the current language
        /// is "Arabic".
        /// </summary>
        public void PlayerInputChnaged(string changed)
        {
            if (LocalizationManager.CurrentLanguage == "Arabic")
            {
                _PlayernameInput.text = ArabicFixer.Fix(changed);
            }
            else
            {
                _PlayernameInput.text = changed;
            }
        }
    }
}
