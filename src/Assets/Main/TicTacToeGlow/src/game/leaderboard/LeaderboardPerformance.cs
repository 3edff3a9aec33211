/*
 * Picks a random performance factor for a number from a list of inclusive ranges, each holding
 * candidate values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.leaderboard {
	[Serializable]
	public class LeaderboardPerformance : List<LeaderboardScorePerformance> {
		public LeaderboardPerformance() { }

		public float GetPerformance(float number) {
			// The cast truncates toward zero, so 7.9 is looked up as 7.
			return GetPerformance((int)number);
		}

		/// <summary>
		/// Uses the first range containing the number, so overlapping ranges resolve by list order.
		/// No match gives 1f.
		/// </summary>
		public float GetPerformance(int number) {
			var item = this.FirstOrDefault(x => x.IsInRange(number));
			return item == null ? 1f : item.GetPerformance();
		}
	}

	[Serializable]
	public class LeaderboardScorePerformance {
		public LeaderboardScorePerformance() {
			_Performances = new List<float>(10);
		}

		public int _RangeFrom { get; set; }
		public int _RangeTo { get; set; }
		public List<float> _Performances { get; set; }

		public bool IsInRange(int number) {
			return number >= _RangeFrom && number <= _RangeTo;
		}

		public float GetPerformance() {
			return _Performances[UnityEngine.Random.Range(0, _Performances.Count)];
		}
	}
}
