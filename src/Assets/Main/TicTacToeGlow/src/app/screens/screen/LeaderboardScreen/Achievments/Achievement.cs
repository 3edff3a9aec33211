/*
 * Serializable record for one achievement: its progress Value against ValueToAchieve, its unlocked
 * flag, its category and three caption parts that Description joins into one sentence.
 */
using System;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments
{
	[Serializable]
	public class Achievement
	{
		public int Id;

		public int IconIndex;

		public bool Unlocked;

		public string Name;

		public Category Category;

		public string Title;

		public string MiddleCaption;

		public string BottomCaption;

		public int Value;

		public int ValueToAchieve;
		public Achievement()
		{
		}

		public string Description
		{
			get
			{
				// The three parts are joined with single spaces; a null part formats as empty
				// text.
				return string.Format("{0} {1} {2}", this.Title, this.MiddleCaption, this.BottomCaption);
			}
		}
	}
}
