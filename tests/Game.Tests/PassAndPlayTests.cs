/*
 * Runs two human-versus-human games on a three-by-three board, each as a single scripted session
 * in a fresh data directory. Every session shares one opening and ends with two screens: the
 * game-over popup, and the board after Play Again. One test checks that a completed row wins and
 * that the score carries over. The other checks that a board nobody wins ends as a draw.
 */
using Xunit;

namespace Game.Tests
{
    public class PassAndPlayTests
    {
        /// <summary>
        /// Menu clicks that start a game against a human. The head and drop clicks pick the options
        /// before PlayButton, and the final wait gives the board time to appear before any tile is
        /// clicked.
        /// </summary>
        private static readonly string[] OpenThreeByThree =
        {
            "click _PlayButton", "click _MultiplayerButton", "click _PlayWithHuman",
            "click _HeadButton 1", "click _DropButton 1", "click _HeadButton 2", "click _DropButton 1",
            "click PlayButton", "wait 3"
        };

        /// <summary>
        /// Builds the command list for one game. Each move is a one-based tile number, clicked
        /// alternately by the two players. The two "show" commands produce the screens that the
        /// tests later read as Screen(output, 0) and Screen(output, 1).
        /// </summary>
        private static string[] Session(params string[] moves)
        {
            var all = new System.Collections.Generic.List<string>(OpenThreeByThree);
            foreach (var move in moves)
                all.Add("click Tile(Clone) " + move);
            all.Add("wait 3");
            all.Add("show");
            all.Add("click _PlayAgainButton");
            all.Add("wait 3");
            all.Add("show");
            return all.ToArray();
        }

        [Fact]
        public void TheFirstPlayersRowWinsAndPlayAgainKeepsTheScore()
        {
            // The first mover takes tiles 1, 2 and 3 while the second takes 4 and 5, so the game
            // ends on the fifth click.
            string output = HostSession.Run(HostSession.NewDataDir(), Session("1", "4", "2", "5", "3"));

            string popup = HostSession.Screen(output, 0);
            Assert.Contains("_Tittle \"Congratulation\"", popup);
            // The test does not fix which side's wins come first, so it reads whichever ordering
            // the popup shows. It then requires the board after Play Again to carry that same
            // score.
            string score = popup.Contains("_Score \"1:0\"") ? "1:0" : "0:1";
            Assert.Contains("_Score \"" + score + "\"", popup);
            string board = HostSession.Screen(output, 1);
            Assert.DoesNotContain("DrawLabel", popup);
            Assert.Contains("_WinsScore \"" + score + "\"", board);
            // With no circle or cross sprites left, the board after Play Again has been cleared.
            Assert.DoesNotContain("_SpriteCircle", board);
            Assert.DoesNotContain("_SpriteCross", board);
        }

        [Fact]
        public void ABoardNobodyCanWinIsADraw()
        {
            // The first player takes 1, 3, 4, 8 and 9 and the second takes 2, 5, 6 and 7. All nine
            // tiles fill before the popup appears.
            string output = HostSession.Run(HostSession.NewDataDir(), Session("1", "2", "3", "5", "4", "6", "8", "7", "9"));

            string popup = HostSession.Screen(output, 0);
            Assert.Contains("CampaingGameOverPopup", popup);
            Assert.Contains("_Tittle \"Try Again\"", popup);
            Assert.Contains("_Score \"0:0\"", popup);
        }
    }
}
