using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
	/// <summary>
	/// Klasa koja prikazuje nume⁄e pobeda u odredjen broj poteza</summary>
	public class WinRecord
	{
		public Vector2 _Board;
		//Broj poteza za pobedu
		public int _SymblsToWin;
		//Ukupan broj pobeda u datosm broju poteza
		public int _Win;

		public int _Lose;

		public int _Draw;
	}
}
