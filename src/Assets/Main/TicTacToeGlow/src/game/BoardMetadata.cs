/*
 * Plain settable container grouping board width, height, the number of symbols in a row needed to
 * win, and AI difficulty.
 */
using Assets.Main.TicTacToeGlow.src.game.ai;

namespace Assets.Main.TicTacToeGlow.src.game
{
    public class BoardMetadata
    {
        public BoardMetadata() { }
        public int _DimensionX { get; set; }
        public int _DimensionY { get; set; }
        public int _SymbolsToWin { get; set; }
        public Difficulty _Difficulty { get; set; }
    }
}
