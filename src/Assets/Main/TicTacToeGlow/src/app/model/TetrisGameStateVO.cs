/*
 * Serializable state holding the Tetris level count, which defaults to 65.
 */
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using System;
using System.Xml.Serialization;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    [Serializable]
    public class TetrisGameStateVO
    {
        public int _LevelCount = 65;
    }
}
