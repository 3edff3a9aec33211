/*
 * Unit checks of the board rules and the computer opponent, calling GameGrid and AIManager
 * directly instead of running the host. The aliases keep apart the Tile and Vector2 types of the
 * game and AI namespaces. GameTile supplies the symbol constants used with GameGrid, while AiTile
 * and AiVector feed moves to AIManager. Grid builds a square board with one symbol on each given
 * cell; tests then add other symbols with SetGrid.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;
using Xunit;
using AiTile = Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.Tile;
using AiVector = Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.Vector2;
using GameTile = Assets.Main.TicTacToeGlow.src.game.Tile;

namespace Game.Tests
{
    // The rules the games rest on: what wins, what ends in a draw, how the computer answers.
    public class GameRulesTests
    {
        /// <summary>
        /// size is used for both width and height, and symbolsToWin is the row length that wins.
        /// Every given stone gets the same symbol.
        /// </summary>
        private static GameGrid Grid(int size, int symbolsToWin, int symbol, params (int x, int y)[] stones)
        {
            var grid = new GameGrid(size, size, symbolsToWin);
            foreach (var stone in stones)
                grid.SetGrid(stone.x, stone.y, symbol);
            return grid;
        }

        [Fact]
        public void SymbolsToWinInARowWinInEveryDirectionAndOneLessDoesNot()
        {
            var diagonal = Grid(5, 4, GameTile.TYPE_CROSS, (0, 0), (1, 1), (2, 2), (3, 3));
            // CheckWin is given the last placed cell here. The result carries the winner and the
            // tiles of the winning row, four of them for four in a row.
            var result = diagonal.CheckWin(3, 3);
            Assert.True(result._Completed);
            Assert.Equal(GameTile.TYPE_CROSS, result._Winner);
            Assert.Equal(4, result._Tiles.Count);

            // The anti-diagonal (4,0)..(1,3) and the column x = 2 from y = 1 to 4 both win with
            // the argument-less CheckWin. Three crosses in a row, with four needed, do not.
            Assert.True(Grid(5, 4, GameTile.TYPE_CIRCLE, (4, 0), (3, 1), (2, 2), (1, 3)).CheckWin()._Completed);
            Assert.True(Grid(5, 4, GameTile.TYPE_CIRCLE, (2, 1), (2, 2), (2, 3), (2, 4)).CheckWin()._Completed);
            Assert.False(Grid(5, 4, GameTile.TYPE_CROSS, (0, 0), (1, 0), (2, 0)).CheckWin()._Completed);
        }

        [Fact]
        public void ABlockedTileBreaksARowAndWhereNobodyCanCompleteARowItIsADraw()
        {
            // Crosses at both ends of the top row with a blocked tile between them, so that row
            // cannot make three.
            var grid = Grid(3, 3, GameTile.TYPE_CROSS, (0, 0), (2, 0));
            grid.SetGrid(1, 0, GameTile.TYPE_BLOCKED);
            Assert.False(grid.CheckWin()._Completed);

            // X O X / X O O / O X _ : the last cell completes no row for either side
            var draw = Grid(3, 3, GameTile.TYPE_CROSS, (0, 0), (2, 0), (0, 1), (1, 2));
            foreach (var stone in new[] {(1, 0), (1, 1), (2, 1), (0, 2)})
                draw.SetGrid(stone.Item1, stone.Item2, GameTile.TYPE_CIRCLE);
            Assert.False(draw.CanWin(GameTile.TYPE_CROSS));
            Assert.False(draw.CanWin(GameTile.TYPE_CIRCLE));
            // A board holding a single cross still lets circles win, the contrast to the filled
            // board above.
            Assert.True(Grid(3, 3, GameTile.TYPE_CROSS, (0, 0)).CanWin(GameTile.TYPE_CIRCLE));
        }

        /// <summary>
        /// Run at difficulty 1 and 7, the lowest and highest values used in these tests.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(7)]
        public void TheComputerTakesItsWinRatherThanBlocking(int difficulty)
        {
            // the computer (AI) has (0,0),(1,0); the player has (0,1),(1,1) and plays (2,2)
            var ai = new AIManager(3, 3, 3, difficulty);
            ai.AddMoves(new List<AiTile>
            {
                new AiTile(0, 0, Figure.AI), new AiTile(1, 0, Figure.AI),
                new AiTile(0, 1, Figure.player), new AiTile(1, 1, Figure.player)
            });
            // AddMoves records the position, and GetBestMove takes the player's latest move,
            // (0,2), and returns the computer's answer. (2,0) completes the computer's top row,
            // which it must prefer to blocking the player's middle row at (2,1).
            var move = ai.GetBestMove(new AiVector(0, 2));
            Assert.Equal((2, 0), (move.X, move.Y));
        }

        [Fact]
        public void TheHardestComputerBlocksALoss()
        {
            // the player threatens the middle row; the computer has nothing to win with
            var ai = new AIManager(3, 3, 3, 7);
            ai.AddMoves(new List<AiTile> {new AiTile(0, 0, Figure.AI), new AiTile(0, 1, Figure.player)});
            // The player at (0,1) and (1,1) threatens (2,1). The computer's lone stone at (0,0)
            // gives it no immediate win, so (2,1) is the expected block.
            var block = ai.GetBestMove(new AiVector(1, 1));
            Assert.Equal((2, 1), (block.X, block.Y));
        }

        [Fact]
        public void TheComputerNeverPlaysATakenOrBlockedTile()
        {
            var taken = new HashSet<(int, int)> {(0, 0)};
            // A 4x4 board needing three in a row at difficulty 1, with (3,3) handed over as an
            // inactive tile at construction.
            var ai = new AIManager(4, 4, 3, 1, new List<AiTile> {new AiTile(3, 3, Figure.inactive)});
            ai.AddMoves(new List<AiTile> {new AiTile(0, 0, Figure.AI)});
            taken.Add((3, 3));
            // A fixed seed, so the player's random moves repeat on every run.
            var player = new System.Random(5);
            for (int turn = 0; turn < 5; turn++)
            {
                // Index i becomes (x, y) = (i % 4, i / 4); for example, i = 13 gives (1,3). Two
                // cells are taken at the start and five turns add at most ten more, so a free cell
                // always remains.
                var free = Enumerable.Range(0, 16).Select(i => (i % 4, i / 4)).Where(c => !taken.Contains(c)).ToList();
                var played = free[player.Next(free.Count)];
                taken.Add(played);
                var answer = ai.GetBestMove(new AiVector(played.Item1, played.Item2));
                // The answer must avoid every taken cell, including the inactive one and the
                // player's move just made. Only then is it added to the set.
                Assert.DoesNotContain((answer.X, answer.Y), taken);
                taken.Add((answer.X, answer.Y));
            }
        }
    }
}
