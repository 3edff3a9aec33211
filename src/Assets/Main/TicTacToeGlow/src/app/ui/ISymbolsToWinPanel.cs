/*
 * Declares one call that sets a panel's symbols-to-win count, with optional symbol, size and
 * animation.
 */
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
	public interface ISymbolsToWinPanel
	{
		void SetSymbolsToWin(int count, int playSymbol = -1, Vector2? size = null, bool animate = true);
	}
}
