using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.view {
public partial class GridSpaceView {
	// set (to any value) once the grid's components are looked up
	Color? m_Inicialized;

	// where the win line being drawn ends
	Vector2 m_shodedLineGoalPosition;
}

public partial class GridState {
	public Vector3 _WinLineStart;
	public Vector3 _WinLineEnd;
}
}
