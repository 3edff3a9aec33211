/*
 * Starts the game and checks that the hub tile leads to the main menu, that quitting saves a
 * session count, and that the first-session guide shows only once.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void HubTileOpensTheMainMenuAndQuitSavesTheSession()
        {
            string data = HostSession.NewDataDir();

            // The first "show" captures the hub and the second captures the menu after Play is
            // clicked. These are read as screens 0 and 1.
            string output = HostSession.Run(data, "show", "click _PlayButton", "show", "quit");

            string hub = HostSession.Screen(output, 0);
            Assert.Contains("GameHubScreen", hub);
            Assert.Contains("_CaptionText \"Tic Tac Toe\"", hub);
            string menu = HostSession.Screen(output, 1);
            Assert.Contains("MainMenuScreen", menu);
            Assert.Contains("_SinglePlayerButton [button]", menu);
            Assert.Contains("TopBar", menu);
            Assert.Equal(1, SessionCounter(data));

            Assert.Contains("_ClickAbleArea", hub); // the first session's guide, not shown on the second start
            // A second run on the same data directory shows no guide and raises the saved session
            // count to 2.
            Assert.DoesNotContain("_TutorialGuide", HostSession.Screen(HostSession.Run(data, "show", "quit")));
            Assert.Equal(2, SessionCounter(data));
        }

        /// <summary>
        /// Reads SessionCounter from the saved GameState in the given data directory.
        /// </summary>
        private static int SessionCounter(string dataDir)
        {
            return (int) HostSession.Saved(dataDir, "GameState")["SessionCounter"];
        }
    }
}
