/*
 * Fills a game-over button with the score, a signed score change and the player's rank, rank arrow
 * and league.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen
{
	public class GameOverButtonScript : ButtonScript
	{
		public LeagueImageScript _LeagueImage;

		public Text _ScoreText;

		public GameObject _NewScorePanel;

		public Text _AdittionSign;

		public GameObject _RankPanel;

		public Text _NewScoreText;

		public Text _RankMoveText;

		public Image _RankMoveArrow;
		public GameOverButtonScript()
		{
		}

		/// <summary>
		/// Hides the change, arrow and rank panels.
		/// </summary>
		public void Clear()
		{
			this._NewScorePanel.gameObject.SetActive(false);
			this._RankMoveArrow.gameObject.SetActive(false);
			this._RankPanel.gameObject.SetActive(false);
		}

		public void SetScore(int score, int newScore)
		{
			this._ScoreText.text = score.ToString();
			// A change of -7 shows "-" and "7"; a change of zero hides the panel.
			if (newScore != 0)
			{
				this._NewScoreText.text = Mathf.Abs(newScore).ToString();
				this._AdittionSign.text = ((newScore <= 0) ? "-" : "+");
				this._NewScorePanel.SetActive(true);
			}
			else
			{
				this._NewScorePanel.SetActive(false);
			}
		}

		public void SetPlayerRankMove(bool playerAdvanced, int rank, LeaderboardLeague league)
		{
			// The rank panel is shown only while the leaderboard is active, and the arrow only
			// when the player advanced.
			this._RankPanel.gameObject.SetActive(GameModel.Instance._GameState._LeaderboardActive);
			this._RankMoveArrow.gameObject.SetActive(playerAdvanced);
			this._RankMoveText.text = string.Format("{0}", rank);
			this._LeagueImage.SetLeague(league);
		}
	}
}
