/*
 * Sets the level list's vertical scroll position once from the ratio of Tetris wins to level
 * count.
 */
using UnityEngine;
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class TertisLevelScroll : MonoBehaviour
{

    public ScrollRect _Scroller;
    // Use this for initialization
    void Start()
    {
        // The ratio is fractional: 5 wins over 10 levels gives 0.5, and it is kept within 0..1.
        float llevel = Mathf.Clamp01((float)GameModel.Instance._GameState._Statistics._TetrisWins / GameModel.Instance._GameState._TetrisGameState._LevelCount);
        _Scroller.verticalNormalizedPosition = 1-llevel;
    }

}
