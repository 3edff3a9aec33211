using System;
using System.Xml.Serialization;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.mechanics.map.vo;
using Assets.Main.TicTacToeGlow.src.game.mechanics.model;
using Nordedor.Framework.Annotations;

namespace Assets.Main.Common.src.GameModels {
	[Serializable]
	public class LevelDefBaseVo {

		public int _LevelId { get; set; }

		public int _RewardForWin { get; set; }

		public DifficultyRange _Difficulty { get; set; }
	}
}
