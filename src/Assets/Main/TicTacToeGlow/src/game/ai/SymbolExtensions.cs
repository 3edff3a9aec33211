/*
 * Lets an int symbol call ReverseSymbol as an extension, forwarding it to BoardHelper.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public static class SymbolExtensions
    {
        public static int ReverseSymbol(this int symbol)
        {
            return BoardHelper.ReverseSymbol(symbol);
        }
    }
}
