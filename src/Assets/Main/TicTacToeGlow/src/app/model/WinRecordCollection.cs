/*
 * A list of WinRecords, one per board and symbols-to-win pair, for a single difficulty. It sums
 * their counters into a score and maps that score to a randomly chosen difficulty shift, which
 * StatisticsHelper.GetDifficulty adds to the base difficulty.
 */
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.Utils.Helpers;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
	public class WinRecordCollection : List<Assets.Main.TicTacToeGlow.src.app.model.WinRecord>
	{
		public int _Wins
		{
			get
			{
				return this.Sum(x => x._Win);
			}
		}

		public int _Loses
		{
			get
			{
				return this.Sum(x => x._Lose);
			}
		}

		public int _Draws
		{
			get
			{
				return this.Sum(x => x._Draw);
			}
		}

		public int _PlayerScore
		{
			get
			{
				// Example: 10 wins, 3 losses and 1 draw give 20 − 12 − 2 = 6.
				return (int)(_Wins * 2 - _Loses * 4 - _Draws * 2);
			}
		}

		/// <summary>
		/// Bands: a score from −10 to 9 gives 0. From −30 to −10 it gives 0 or −1, and below −30 it
		/// gives 0, −1 or −2. From 20 to 80 it gives 0 or +1, and above 80 it gives 0, +1 or +2. A
		/// score of 10 to 19 matches no band and stays 0. A score of exactly −10 matches the first
		/// two checks, and the later one wins.
		/// </summary>
		public int _DifficultyShift
		{
			get
			{
				int shift = 0;
				if (_PlayerScore >= -10 && _PlayerScore < 10)
					shift = 0;
				if (_PlayerScore >= -30 && _PlayerScore <= -10)
				{
					// Each band does a weighted pick through ProbabilityItemSelector, so every
					// read can return a different value.
					shift = ProbabilityItemSelector.Select(new[]
					{
						new ProbabilityItem<int>()
						{
							Value = 0,
							Probability = 0.25
						},
						new ProbabilityItem<int>()
						{
							Value = -1,
							Probability = 0.75
						},
					}).Value;
				}
				if (_PlayerScore < -30)
				{
					shift = ProbabilityItemSelector.Select(new[]
					{
						new ProbabilityItem<int>()
						{
							Value = 0,
							Probability = 0.20f
						},
						new ProbabilityItem<int>()
						{
							Value = -1,
							Probability = 0.30f
						},
						new ProbabilityItem<int>()
						{
							Value = -2,
							Probability = 0.50
						}
					}).Value;
				}
				if (_PlayerScore >= 20 && _PlayerScore <= 80)
				{
					shift = ProbabilityItemSelector.Select(new[]
					{
						new ProbabilityItem<int>()
						{
							Value = 0,
							Probability = 0.25
						},
						new ProbabilityItem<int>()
						{
							Value = 1,
							Probability = 0.75
						},
					}).Value;
				}
				if (_PlayerScore > 80)
				{
					shift = ProbabilityItemSelector.Select(new[]
					{
						new ProbabilityItem<int>()
						{
							Value = 0,
							Probability = 0.10f
						},
						new ProbabilityItem<int>()
						{
							Value = 1,
							Probability = 0.30f
						},
						new ProbabilityItem<int>()
						{
							Value = 2,
							Probability = 0.60f
						},
					}).Value;
				}
				return shift;
			}
		}
	}
}
