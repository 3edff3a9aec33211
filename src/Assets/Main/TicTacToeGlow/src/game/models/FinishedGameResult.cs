/*
 * FinishedGameResult holds a finished game's winner, draw flag, GameResult and tile list.
 */
using System.Collections.Generic;
using Assets.Main.Common.src.GameModels.Enums;

namespace Assets.Main.TicTacToeGlow.src.game.models
{
    public class FinishedGameResult
    {
        public int _Winner;
        public bool _Draw;

        public GameResult _Result;

        public List<Tile> _Tiles = new List<Tile>();
    }
}
