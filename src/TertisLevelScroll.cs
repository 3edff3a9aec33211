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
        // This is integer division: 5 wins over 10 levels gives 0, which is the top. A level count
        // of zero throws.
        int llevel = GameModel.Instance._GameState._Statistics._TetrisWins / GameModel.Instance._GameState._TetrisGameState._LevelCount;
        _Scroller.verticalNormalizedPosition = 1-llevel;
    }

}
