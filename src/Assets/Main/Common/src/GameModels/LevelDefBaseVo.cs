/*
 * Base level definition holding its ID, win reward, difficulty range and board size.
 */
using System;
using System.Xml.Serialization;
using Assets.Main.TicTacToeGlow.src.game.ai;

namespace Assets.Main.Common.src.GameModels {
	[Serializable]
	public class LevelDefBaseVo {

		public int _LevelId { get; set; }

		public int _RewardForWin { get; set; }

		public DifficultyRange _Difficulty { get; set; }

		public UnityEngine.Vector2 _BoardDimension { get; set; }
	}
}
