/*
 * Saved progress for one level: its ID, stars earned, lock state and completion.
 */
using System;
using System.Xml.Serialization;
using Assets.Main.TicTacToeGlow.src.game.ai;

namespace Assets.Main.Common.src.GameModels {
	[Serializable]
	public class Level  {

		public int ID = -1;

		public int _Stars;

		public bool _IsLocked;

		public bool _Completed;
	}
}
