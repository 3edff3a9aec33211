using System.IO;
using Xunit;

namespace Game.Tests
{
    public class Issue8HostTests
    {
        // Started offline (GAME_OFFLINE=1), a boost with none left shows the no-internet popup instead of its shop.
        [Fact]
        public void OfflineABoostWithNoneLeftShowsTheNoInternetPopup()
        {
            string data = HostSession.NewDataDir();
            File.WriteAllText(Path.Combine(data, "prefs.json"), "{\"ints\":{},\"floats\":{},\"strings\":{\"GameState_TicTacToeState\":"
                + "\"{\\\"_BoostTypesUnlocked\\\":[\\\"Inspector\\\"],\\\"_Boosts\\\":{\\\"Inspector\\\":0}}\"}}");

            string output = HostSession.RunWith(data, "GAME_OFFLINE=1", "click _PlayButton", "click _SinglePlayerButton",
                "click _CustomSingleplayerButton", "click PlayButton", "wait 3", "click BoostButton(Clone)", "show", "quit");

            Assert.Contains("Message \"No internet connection\"", HostSession.Screen(output));
            Assert.DoesNotContain("BoostVideoShopPopup", output);
        }

        // The tap on a chess campaign level loads the board; it must not also land on the new board.
        [Fact]
        public void TheTapThatLoadsTheChessBoardLeavesTheBoardUntouched()
        {
            string data = HostSession.NewDataDir();

            string output = HostSession.Run(data, "click _PlayButton 2", "click _SinglePlayer", "click Level-1", "click _FinishButton",
                "click _BackButton", "click _SinglePlayer", "click Level-1", "show", "quit");

            string board = HostSession.Screen(output);
            Assert.Contains("GridCell-0 [tap]", board);
            Assert.DoesNotContain("Figure", board);
        }
    }
}
