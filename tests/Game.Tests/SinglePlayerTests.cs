/*
 * Plays a custom single-player game against the AI and checks the saved statistics. A shared loop
 * clicks the first empty tile until a game-over popup appears, and both it and FirstEmptyTile are
 * reused by the shop tests. The AI decides the outcome, so the test checks whichever result
 * occurs, win or not, against the saved statistics.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class SinglePlayerTests
    {
        [Fact]
        public void CustomGameAgainstTheAiReachesTheGameOverPopupAndSavesTheResult()
        {
            string data = HostSession.NewDataDir();
            string end;
            using (var host = new LiveHost(data))
            {
                host.Do("click _PlayButton");
                host.Do("click _SinglePlayerButton");
                host.Do("click _CustomSingleplayerButton");
                // Picks an option in the game setup before starting, then waits for the board to
                // appear.
                host.Do("click _HeadButton 1");
                host.Do("click _DropButton 1");
                host.Do("click PlayButton");
                host.Do("wait 3");
                end = PlayUntilGameOver(host);
            }

            Assert.Contains("CampaingGameOverPopup", end);
            var stats = HostSession.Saved(data, "GameState");
            // A win must add one custom win and some experience. Any other ending leaves the win
            // count and the win streak at 0.
            if (end.Contains("\"Congratulation\""))
            {
                Assert.Equal(1, (int) stats["_Statistics"]["_CustomSingleplayerWins"]);
                Assert.True((int) stats["Experience"] > 0);
            }
            else
            {
                Assert.Equal(0, (int) stats["_Statistics"]["_CustomSingleplayerWins"]);
                Assert.Equal(0, (int) stats["_Statistics"]["_PlayerWinStreak"]);
            }
        }

        // Plays the first empty tile each turn until the game-over popup shows; returns that screen.
        internal static string PlayUntilGameOver(LiveHost host)
        {
            // The 100-turn cap stops the loop if the popup never shows. A 3×3 board fills long
            // before that.
            for (int turn = 0; turn < 100; turn++)
            {
                string screen = host.Do("show");
                // The substring also matches CampaingGameOverPopup.
                if (screen.Contains("GameOverPopup"))
                    return screen;
                int empty = FirstEmptyTile(screen);
                // A board with no empty tile and no popup fails the test, and the screen is
                // printed as the message.
                Assert.True(empty >= 0, screen);
                host.Do("click Tile(Clone) " + (empty + 1));
                host.Do("wait 2");
            }

            // This is reached only after the cap, and returns the last screen for the caller's
            // assertions.
            return host.Do("show");
        }

        // The index of the first tile on the screen that holds no symbol, or -1.
        internal static int FirstEmptyTile(string screen)
        {
            var tiles = screen.Split('\n').Where(l => l.Contains("Tile(Clone)")).ToList();
            // Tiles are counted in the order their lines appear. FindIndex returns -1 when every
            // tile holds a sprite.
            return tiles.FindIndex(l => !l.Contains("_SpriteCircle") && !l.Contains("_SpriteCross"));
        }
    }
}
