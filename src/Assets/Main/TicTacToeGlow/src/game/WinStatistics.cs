/*
 * Keeps serializable win counts per symbol and the last winner, with a one-step history so the
 * most recent win can be undone.
 */
using System;

namespace Assets.Main.TicTacToeGlow.src.game {
[System.Serializable]
public class WinStatistics {
	public int _CircleWin;
	public int _CrossWin;
	public int _LastWinner;

	/// <summary>
	/// Only one level deep: two undos in a row both restore this same value.
	/// </summary>
	private int m_winnerHistory;

	public void SetWin(int symbol) {
		if (symbol == Tile.TYPE_CROSS) {
			_CrossWin++;
		} else if (symbol == Tile.TYPE_CIRCLE) {
			_CircleWin++;
		}
		m_winnerHistory = _LastWinner;
		_LastWinner = symbol;
	}

	/// <summary>
	/// Decrements the given symbol's count, which may differ from the last winner; the
	/// parameterless overload uses _LastWinner instead.
	/// </summary>
	public void UndoWin(int symbol) {
		if (symbol == Tile.TYPE_CROSS) {
			_CrossWin--;
		} else if (symbol == Tile.TYPE_CIRCLE) {
			_CircleWin--;
		}
		_LastWinner = m_winnerHistory;
	}

	public void UndoWin() {
		if (_LastWinner == Tile.TYPE_CROSS) {
			_CrossWin--;
		} else if (_LastWinner == Tile.TYPE_CIRCLE) {
			_CircleWin--;
		}
		_LastWinner = m_winnerHistory;
	}

	public void Restart() {
		_LastWinner = _CircleWin = _CrossWin = 0;
	}
}
}
