/*
 * Maps a board size to how many pieces of each type go onto it, using lookup tables keyed by exact
 * width and height. The one-player table knows only 8 by 8 and 6 by 6. The two-player table fills
 * a ChessBoardFigureSetup with one count dictionary per side for every pair of dimensions from 3
 * to 7, and treats width and height as interchangeable. In every two-player case the two sides'
 * counts add up to width times height, and the player gets the extra piece when the cell count is
 * odd. Sizes missing from a table yield empty dictionaries rather than null.
 */
using Assets.Main.GlowChess.src.game.Models;
using System.Collections.Generic;

namespace Assets.Main.GlowChess.src.game
{
    /// <summary>
    /// Holds no state: each call builds new dictionaries, so a caller can change the returned
    /// collections without affecting later calls or other callers.
    /// </summary>
    public static class ChessHelper
    {
        /// <summary>
        /// Returns counts for one side only. An 8 by 8 board gives 16 pieces: 8 pawns, 2 Kinght, 2
        /// bishops, 2 rooks, a queen and a king. A 6 by 6 board gives 18 pieces, with one more
        /// Kinght and one more bishop. Any other size returns an empty dictionary, not null, so
        /// callers that sum or iterate the counts see zero pieces.
        /// </summary>
        public static Dictionary<ChessPieceType, int> GetOnePlayerFigureSetup(int boardDimensionX, int boardDimensionY)
        {
            Dictionary<ChessPieceType, int> dictionary = new Dictionary<ChessPieceType, int>();
            // The two size checks can never both hold, so Add never meets a key that is already
            // present and cannot throw for a duplicate.
            if (boardDimensionX == 8 && boardDimensionY == 8)
            {
                dictionary.Add(ChessPieceType.Pawn, 8);
                dictionary.Add(ChessPieceType.Kinght, 2);
                dictionary.Add(ChessPieceType.Bishop, 2);
                dictionary.Add(ChessPieceType.Rook, 2);
                dictionary.Add(ChessPieceType.Queen, 1);
                dictionary.Add(ChessPieceType.King, 1);
            }
            // These 6 by 6 counts match the per-side counts of the two-player 6 by 6 setup: 8 + 3
            // + 3 + 2 + 1 + 1 = 18, which is half of the 36 cells.
            if (boardDimensionX == 6 && boardDimensionY == 6)
            {
                dictionary.Add(ChessPieceType.Pawn, 8);
                dictionary.Add(ChessPieceType.Kinght, 3);
                dictionary.Add(ChessPieceType.Bishop, 3);
                dictionary.Add(ChessPieceType.Rook, 2);
                dictionary.Add(ChessPieceType.Queen, 1);
                dictionary.Add(ChessPieceType.King, 1);
            }
            return dictionary;
        }

        /// <summary>
        /// The casts truncate toward zero, so 6.9 by 6.2 is treated as 6 by 6. A value just under a
        /// supported size drops below it, so 2.99 by 3 becomes 2 by 3 and gets the empty default
        /// setup.
        /// </summary>
        public static ChessBoardFigureSetup GetTwoPlayerFigureSetup(float boardDimensionX, float boardDimensionY)
        {
            return GetTwoPlayerFigureSetup((int)boardDimensionX, (int)boardDimensionY);
        }

        /// <summary>
        /// The size checks are independent ifs, not an else-if chain, so every matching block runs
        /// and the last one to assign result decides what is returned. Each non-square size is
        /// tested in both orientations, so 3 by 5 and 5 by 3 return the same counts. Every block
        /// fills two separate dictionary instances, so changing the player's counts never changes
        /// the opponent's.
        /// </summary>
        public static ChessBoardFigureSetup GetTwoPlayerFigureSetup(int boardDimensionX, int boardDimensionY)
        {
            // The default setup holds two empty dictionaries. It is what comes back when no size
            // matches, so callers get empty collections instead of null fields.
            ChessBoardFigureSetup setup = new ChessBoardFigureSetup();
            setup._PlayerPiecesSetup = new Dictionary<ChessPieceType, int>();
            setup._OponentPiecesSetup = new Dictionary<ChessPieceType, int>();
            // Until a size block assigns a new object, result and setup refer to the same
            // instance, so the 6 by 6 block below fills the default in place.
            ChessBoardFigureSetup result = setup;
            // The 6 by 6 block further down also matches this size and replaces result with a new
            // setup holding the same counts. The dictionaries returned for 6 by 6 therefore come
            // from that later block, and changing counts only here has no effect on the result.
            if (boardDimensionX == 6 && boardDimensionY == 6)
            {
                result._PlayerPiecesSetup.Add(ChessPieceType.Pawn, 8);
                result._PlayerPiecesSetup.Add(ChessPieceType.Kinght, 3);
                result._PlayerPiecesSetup.Add(ChessPieceType.Bishop, 3);
                result._PlayerPiecesSetup.Add(ChessPieceType.Rook, 2);
                result._PlayerPiecesSetup.Add(ChessPieceType.Queen, 1);
                result._PlayerPiecesSetup.Add(ChessPieceType.King, 1);
                result._OponentPiecesSetup.Add(ChessPieceType.Pawn, 8);
                result._OponentPiecesSetup.Add(ChessPieceType.Kinght, 3);
                result._OponentPiecesSetup.Add(ChessPieceType.Bishop, 3);
                result._OponentPiecesSetup.Add(ChessPieceType.Rook, 2);
                result._OponentPiecesSetup.Add(ChessPieceType.Queen, 1);
                result._OponentPiecesSetup.Add(ChessPieceType.King, 1);
            }
            // A 3 by 3 board has 9 cells, split as 5 pawns for the player and 4 for the opponent.
            // These dictionaries have no King key, so reading the King count through the indexer
            // throws KeyNotFoundException. The same is true for every size up to 4 by 4.
            if (boardDimensionX == 3 && boardDimensionY == 3)
            {
                // Each size block builds a fresh setup instead of writing into the default, so the
                // default's empty dictionaries stay unchanged and are simply not returned.
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary = new Dictionary<ChessPieceType, int>();
                dictionary.Add(ChessPieceType.Pawn, 5);
                setup._PlayerPiecesSetup = dictionary;
                dictionary = new Dictionary<ChessPieceType, int>();
                dictionary.Add(ChessPieceType.Pawn, 4);
                setup._OponentPiecesSetup = dictionary;
                result = setup;
            }
            // A 3 by 4 board has 12 cells, split evenly: 5 pawns and one Kinght per side gives 6
            // each.
            if (boardDimensionX == 3 && boardDimensionY == 4 || boardDimensionX == 4 && boardDimensionY == 3)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary2 = new Dictionary<ChessPieceType, int>();
                dictionary2.Add(ChessPieceType.Pawn, 5);
                dictionary2.Add(ChessPieceType.Kinght, 1);
                setup._PlayerPiecesSetup = dictionary2;
                dictionary2 = new Dictionary<ChessPieceType, int>();
                dictionary2.Add(ChessPieceType.Pawn, 5);
                dictionary2.Add(ChessPieceType.Kinght, 1);
                setup._OponentPiecesSetup = dictionary2;
                result = setup;
            }
            // A 3 by 5 board has 15 cells. The player gets 6 pawns and 2 Kinght, which is 8. The
            // opponent gets 6 pawns and 1 Kinght, which is 7. Here the extra piece is a Kinght,
            // not a pawn.
            if (boardDimensionX == 3 && boardDimensionY == 5 || boardDimensionX == 5 && boardDimensionY == 3)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary3 = new Dictionary<ChessPieceType, int>();
                dictionary3.Add(ChessPieceType.Pawn, 6);
                dictionary3.Add(ChessPieceType.Kinght, 2);
                setup._PlayerPiecesSetup = dictionary3;
                dictionary3 = new Dictionary<ChessPieceType, int>();
                dictionary3.Add(ChessPieceType.Pawn, 6);
                dictionary3.Add(ChessPieceType.Kinght, 1);
                setup._OponentPiecesSetup = dictionary3;
                result = setup;
            }
            // A 3 by 6 board has 18 cells. Each side gets 6 pawns, 2 Kinght and 1 bishop, which is
            // 9 per side.
            if (boardDimensionX == 3 && boardDimensionY == 6 || boardDimensionX == 6 && boardDimensionY == 3)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary4 = new Dictionary<ChessPieceType, int>();
                dictionary4.Add(ChessPieceType.Pawn, 6);
                dictionary4.Add(ChessPieceType.Kinght, 2);
                dictionary4.Add(ChessPieceType.Bishop, 1);
                setup._PlayerPiecesSetup = dictionary4;
                dictionary4 = new Dictionary<ChessPieceType, int>();
                dictionary4.Add(ChessPieceType.Pawn, 6);
                dictionary4.Add(ChessPieceType.Kinght, 2);
                dictionary4.Add(ChessPieceType.Bishop, 1);
                setup._OponentPiecesSetup = dictionary4;
                result = setup;
            }
            // A 3 by 7 board has 21 cells. The player gets 7 pawns, 2 Kinght and 2 bishops, which
            // is 11. The opponent has one pawn fewer, which is 10.
            if (boardDimensionX == 3 && boardDimensionY == 7 || boardDimensionX == 7 && boardDimensionY == 3)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary5 = new Dictionary<ChessPieceType, int>();
                dictionary5.Add(ChessPieceType.Pawn, 7);
                dictionary5.Add(ChessPieceType.Kinght, 2);
                dictionary5.Add(ChessPieceType.Bishop, 2);
                setup._PlayerPiecesSetup = dictionary5;
                dictionary5 = new Dictionary<ChessPieceType, int>();
                dictionary5.Add(ChessPieceType.Pawn, 6);
                dictionary5.Add(ChessPieceType.Kinght, 2);
                dictionary5.Add(ChessPieceType.Bishop, 2);
                setup._OponentPiecesSetup = dictionary5;
                result = setup;
            }
            // A 4 by 4 board has 16 cells. Each side gets 5 pawns, 2 Kinght and 1 bishop, which is
            // 8. This is the largest size whose setup has no King entry.
            if (boardDimensionX == 4 && boardDimensionY == 4)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary6 = new Dictionary<ChessPieceType, int>();
                dictionary6.Add(ChessPieceType.Pawn, 5);
                dictionary6.Add(ChessPieceType.Kinght, 2);
                dictionary6.Add(ChessPieceType.Bishop, 1);
                setup._PlayerPiecesSetup = dictionary6;
                dictionary6 = new Dictionary<ChessPieceType, int>();
                dictionary6.Add(ChessPieceType.Pawn, 5);
                dictionary6.Add(ChessPieceType.Kinght, 2);
                dictionary6.Add(ChessPieceType.Bishop, 1);
                setup._OponentPiecesSetup = dictionary6;
                result = setup;
            }
            // A 4 by 5 board has 20 cells. Each side gets 5 pawns, a king, 2 Kinght, a rook and a
            // bishop, which is 10. This is the first size whose dictionaries include King and Rook
            // keys.
            if (boardDimensionX == 4 && boardDimensionY == 5 || boardDimensionX == 5 && boardDimensionY == 4)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary7 = new Dictionary<ChessPieceType, int>();
                dictionary7.Add(ChessPieceType.Pawn, 5);
                dictionary7.Add(ChessPieceType.King, 1);
                dictionary7.Add(ChessPieceType.Kinght, 2);
                dictionary7.Add(ChessPieceType.Rook, 1);
                dictionary7.Add(ChessPieceType.Bishop, 1);
                setup._PlayerPiecesSetup = dictionary7;
                dictionary7 = new Dictionary<ChessPieceType, int>();
                dictionary7.Add(ChessPieceType.Pawn, 5);
                dictionary7.Add(ChessPieceType.King, 1);
                dictionary7.Add(ChessPieceType.Kinght, 2);
                dictionary7.Add(ChessPieceType.Rook, 1);
                dictionary7.Add(ChessPieceType.Bishop, 1);
                setup._OponentPiecesSetup = dictionary7;
                result = setup;
            }
            // A 4 by 6 board has 24 cells. The 4 by 5 set plus one pawn and a queen gives 6 + 1 +
            // 2 + 1 + 1 + 1 = 12 per side. This is the first size with a Queen key.
            if (boardDimensionX == 4 && boardDimensionY == 6 || boardDimensionX == 6 && boardDimensionY == 4)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary8 = new Dictionary<ChessPieceType, int>();
                dictionary8.Add(ChessPieceType.Pawn, 6);
                dictionary8.Add(ChessPieceType.King, 1);
                dictionary8.Add(ChessPieceType.Kinght, 2);
                dictionary8.Add(ChessPieceType.Rook, 1);
                dictionary8.Add(ChessPieceType.Bishop, 1);
                dictionary8.Add(ChessPieceType.Queen, 1);
                setup._PlayerPiecesSetup = dictionary8;
                dictionary8 = new Dictionary<ChessPieceType, int>();
                dictionary8.Add(ChessPieceType.Pawn, 6);
                dictionary8.Add(ChessPieceType.King, 1);
                dictionary8.Add(ChessPieceType.Kinght, 2);
                dictionary8.Add(ChessPieceType.Rook, 1);
                dictionary8.Add(ChessPieceType.Bishop, 1);
                dictionary8.Add(ChessPieceType.Queen, 1);
                setup._OponentPiecesSetup = dictionary8;
                result = setup;
            }
            // A 4 by 7 board has 28 cells. Each side gets 6 + 1 + 3 + 1 + 2 + 1 = 14: pawns, king,
            // Kinght, rook, bishops and queen.
            if (boardDimensionX == 4 && boardDimensionY == 7 || boardDimensionX == 7 && boardDimensionY == 4)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary9 = new Dictionary<ChessPieceType, int>();
                dictionary9.Add(ChessPieceType.Pawn, 6);
                dictionary9.Add(ChessPieceType.King, 1);
                dictionary9.Add(ChessPieceType.Kinght, 3);
                dictionary9.Add(ChessPieceType.Rook, 1);
                dictionary9.Add(ChessPieceType.Bishop, 2);
                dictionary9.Add(ChessPieceType.Queen, 1);
                setup._PlayerPiecesSetup = dictionary9;
                dictionary9 = new Dictionary<ChessPieceType, int>();
                dictionary9.Add(ChessPieceType.Pawn, 6);
                dictionary9.Add(ChessPieceType.King, 1);
                dictionary9.Add(ChessPieceType.Kinght, 3);
                dictionary9.Add(ChessPieceType.Rook, 1);
                dictionary9.Add(ChessPieceType.Bishop, 2);
                dictionary9.Add(ChessPieceType.Queen, 1);
                setup._OponentPiecesSetup = dictionary9;
                result = setup;
            }
            // A 5 by 5 board has 25 cells. The player gets 7 + 1 + 2 + 1 + 1 + 1 = 13. The
            // opponent has one pawn fewer, which is 12.
            if (boardDimensionX == 5 && boardDimensionY == 5)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary10 = new Dictionary<ChessPieceType, int>();
                dictionary10.Add(ChessPieceType.Pawn, 7);
                dictionary10.Add(ChessPieceType.King, 1);
                dictionary10.Add(ChessPieceType.Kinght, 2);
                dictionary10.Add(ChessPieceType.Rook, 1);
                dictionary10.Add(ChessPieceType.Bishop, 1);
                dictionary10.Add(ChessPieceType.Queen, 1);
                setup._PlayerPiecesSetup = dictionary10;
                dictionary10 = new Dictionary<ChessPieceType, int>();
                dictionary10.Add(ChessPieceType.Pawn, 6);
                dictionary10.Add(ChessPieceType.King, 1);
                dictionary10.Add(ChessPieceType.Kinght, 2);
                dictionary10.Add(ChessPieceType.Rook, 1);
                dictionary10.Add(ChessPieceType.Bishop, 1);
                dictionary10.Add(ChessPieceType.Queen, 1);
                setup._OponentPiecesSetup = dictionary10;
                result = setup;
            }
            // A 5 by 6 board has 30 cells. Each side gets 8 + 1 + 2 + 1 + 2 + 1 = 15.
            if (boardDimensionX == 6 && boardDimensionY == 5 || boardDimensionX == 5 && boardDimensionY == 6)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary11 = new Dictionary<ChessPieceType, int>();
                dictionary11.Add(ChessPieceType.Pawn, 8);
                dictionary11.Add(ChessPieceType.King, 1);
                dictionary11.Add(ChessPieceType.Kinght, 2);
                dictionary11.Add(ChessPieceType.Rook, 1);
                dictionary11.Add(ChessPieceType.Bishop, 2);
                dictionary11.Add(ChessPieceType.Queen, 1);
                setup._PlayerPiecesSetup = dictionary11;
                dictionary11 = new Dictionary<ChessPieceType, int>();
                dictionary11.Add(ChessPieceType.Pawn, 8);
                dictionary11.Add(ChessPieceType.King, 1);
                dictionary11.Add(ChessPieceType.Kinght, 2);
                dictionary11.Add(ChessPieceType.Rook, 1);
                dictionary11.Add(ChessPieceType.Bishop, 2);
                dictionary11.Add(ChessPieceType.Queen, 1);
                setup._OponentPiecesSetup = dictionary11;
                result = setup;
            }
            // A 5 by 7 board has 35 cells. The player gets 9 + 1 + 3 + 2 + 2 + 1 = 18. The
            // opponent has 8 pawns instead of 9, which is 17.
            if (boardDimensionX == 7 && boardDimensionY == 5 || boardDimensionX == 5 && boardDimensionY == 7)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary12 = new Dictionary<ChessPieceType, int>();
                dictionary12.Add(ChessPieceType.Pawn, 9);
                dictionary12.Add(ChessPieceType.King, 1);
                dictionary12.Add(ChessPieceType.Kinght, 3);
                dictionary12.Add(ChessPieceType.Rook, 2);
                dictionary12.Add(ChessPieceType.Bishop, 2);
                dictionary12.Add(ChessPieceType.Queen, 1);
                setup._PlayerPiecesSetup = dictionary12;
                dictionary12 = new Dictionary<ChessPieceType, int>();
                dictionary12.Add(ChessPieceType.Pawn, 8);
                dictionary12.Add(ChessPieceType.King, 1);
                dictionary12.Add(ChessPieceType.Kinght, 3);
                dictionary12.Add(ChessPieceType.Rook, 2);
                dictionary12.Add(ChessPieceType.Bishop, 2);
                dictionary12.Add(ChessPieceType.Queen, 1);
                setup._OponentPiecesSetup = dictionary12;
                result = setup;
            }
            // A 6 by 6 board has 36 cells, with 8 + 1 + 3 + 2 + 3 + 1 = 18 per side. This block
            // runs after the earlier 6 by 6 block and reassigns result, so its dictionaries are
            // the ones returned for this size.
            if (boardDimensionX == 6 && boardDimensionY == 6)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary13 = new Dictionary<ChessPieceType, int>();
                dictionary13.Add(ChessPieceType.Pawn, 8);
                dictionary13.Add(ChessPieceType.King, 1);
                dictionary13.Add(ChessPieceType.Kinght, 3);
                dictionary13.Add(ChessPieceType.Rook, 2);
                dictionary13.Add(ChessPieceType.Bishop, 3);
                dictionary13.Add(ChessPieceType.Queen, 1);
                setup._PlayerPiecesSetup = dictionary13;
                dictionary13 = new Dictionary<ChessPieceType, int>();
                dictionary13.Add(ChessPieceType.Pawn, 8);
                dictionary13.Add(ChessPieceType.King, 1);
                dictionary13.Add(ChessPieceType.Kinght, 3);
                dictionary13.Add(ChessPieceType.Rook, 2);
                dictionary13.Add(ChessPieceType.Bishop, 3);
                dictionary13.Add(ChessPieceType.Queen, 1);
                setup._OponentPiecesSetup = dictionary13;
                result = setup;
            }
            // A 6 by 7 board has 42 cells. Each side gets 10 + 1 + 4 + 2 + 3 + 1 = 21.
            if (boardDimensionX == 6 && boardDimensionY == 7 || boardDimensionX == 7 && boardDimensionY == 6)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary14 = new Dictionary<ChessPieceType, int>();
                dictionary14.Add(ChessPieceType.Pawn, 10);
                dictionary14.Add(ChessPieceType.King, 1);
                dictionary14.Add(ChessPieceType.Kinght, 4);
                dictionary14.Add(ChessPieceType.Rook, 2);
                dictionary14.Add(ChessPieceType.Bishop, 3);
                dictionary14.Add(ChessPieceType.Queen, 1);
                setup._PlayerPiecesSetup = dictionary14;
                dictionary14 = new Dictionary<ChessPieceType, int>();
                dictionary14.Add(ChessPieceType.Pawn, 10);
                dictionary14.Add(ChessPieceType.King, 1);
                dictionary14.Add(ChessPieceType.Kinght, 4);
                dictionary14.Add(ChessPieceType.Rook, 2);
                dictionary14.Add(ChessPieceType.Bishop, 3);
                dictionary14.Add(ChessPieceType.Queen, 1);
                setup._OponentPiecesSetup = dictionary14;
                result = setup;
            }
            // A 7 by 7 board has 49 cells. The player gets 11 + 1 + 5 + 3 + 3 + 2 = 25. The
            // opponent has 4 Kinght instead of 5, which is 24. This is the only size with two
            // queens per side.
            if (boardDimensionX == 7 && boardDimensionY == 7)
            {
                setup = new ChessBoardFigureSetup();
                Dictionary<ChessPieceType, int> dictionary15 = new Dictionary<ChessPieceType, int>();
                dictionary15.Add(ChessPieceType.Pawn, 11);
                dictionary15.Add(ChessPieceType.King, 1);
                dictionary15.Add(ChessPieceType.Kinght, 5);
                dictionary15.Add(ChessPieceType.Rook, 3);
                dictionary15.Add(ChessPieceType.Bishop, 3);
                dictionary15.Add(ChessPieceType.Queen, 2);
                setup._PlayerPiecesSetup = dictionary15;
                dictionary15 = new Dictionary<ChessPieceType, int>();
                dictionary15.Add(ChessPieceType.Pawn, 11);
                dictionary15.Add(ChessPieceType.King, 1);
                dictionary15.Add(ChessPieceType.Kinght, 4);
                dictionary15.Add(ChessPieceType.Rook, 3);
                dictionary15.Add(ChessPieceType.Bishop, 3);
                dictionary15.Add(ChessPieceType.Queen, 2);
                setup._OponentPiecesSetup = dictionary15;
                result = setup;
            }
            // When no size matched, result is still the default setup with its two empty
            // dictionaries. The method never returns null, and it never returns a setup with null
            // dictionaries.
            return result;
        }
    }
}
