/*
 * Picks an AI difficulty for a level, either by weighted choice from a defined probability list or
 * uniformly between two bounds. The _Difficulty property draws a fresh value on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Main.Common.src.GameModels {

	[Serializable]
	public class DifficultyRange {

		public Difficulty _BottomIndex;

		public Difficulty _TopIndex;

		public bool _UseDefinedProbabilities;

		public List<ProbabilityItem<Difficulty>> _ProbabilityDiffs;

		public DifficultyRange() {
		}

		public DifficultyRange(int bottomIndex, int topIndex) {
			_BottomIndex = (Difficulty) bottomIndex;
			_TopIndex = (Difficulty) topIndex;
		}

		[XmlIgnore]
		public Difficulty _Difficulty {

			get {
				if (_UseDefinedProbabilities && _ProbabilityDiffs != null && _ProbabilityDiffs.Any()) {
					return ProbabilityItemSelector.Select(_ProbabilityDiffs.ToArray()).Value;
				}
				// The top bound is inclusive: bottom 1 and top 3 can yield 1, 2 or 3.
				return (Difficulty) Random.Range((int) _BottomIndex, (int) _TopIndex + 1);
			}
		}
	}
}
