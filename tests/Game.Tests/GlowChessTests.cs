/*
 * End-to-end checks of glow chess, reached from the hub by "click _PlayButton 2". They use
 * HostSession for fixed scripts and LiveHost where the next tap depends on the screen. The first
 * test plays campaign level 1 to the game-over dialog with PlayUntilGameOver and accepts either
 * result. Whether the level was won is read from the saved win counter, and the saved level state
 * and the map are then checked against that. The other tests cover the game picker popup, the
 * board loaded by a level tap, the league button and the options popup.
 */
using System;
using Xunit;

namespace Game.Tests
{
    public class GlowChessTests
    {
        [Fact]
        public void CampaignLevelOneFromTheHubIsPlayedToTheGameOverDialogAndItsResultIsSaved()
        {
            string data = HostSession.NewDataDir();
            string menu, map, tutorial, end, mapAfter;
            using (var host = new LiveHost(data))
            {
                // The number picks which of several objects with the same name is clicked, as in
                // "click Tile(Clone) n" elsewhere. Here the second _PlayButton leads to the chess
                // menu, which the assert on menu checks.
                host.Do("click _PlayButton 2");
                menu = host.Do("show");
                host.Do("click _SinglePlayer");
                map = host.Do("show");
                host.Do("click Level-1");
                tutorial = host.Do("show");
                host.Do("click _FinishButton");
                // Size 3 matches the 3x3 board of level 1, whose cells are GridCell-0 to
                // GridCell-8.
                end = PlayUntilGameOver(host, 3);
                host.Do("click _BackToMenuButton");
                host.Do("click _SinglePlayer");
                mapAfter = host.Do("show");
            }

            Assert.Contains("ChessMainMenuScreen", menu);
            Assert.Matches("Level-1 \\[tap\\][^\\n]*\\n\\s+Title \"1\"", map);
            Assert.Matches("Level-2 \\[tap\\][^\\n]*\\n\\s+Locked \"locked\"", map);
            Assert.Contains("_CaptionText \"Instroduction\"", tutorial);
            Assert.Contains("_FinishButtonText \"Skip\"", tutorial);
            Assert.Contains("GameOverDialog", end);
            Assert.Contains("_PlayAgainButton [button]", end);
            Assert.Matches("_TimerText \"\\d+:\\d\\d\"", end);

            // a won level is completed and opens the next one; the tutorial is not shown again
            var state = HostSession.Saved(data, "GameState");
            var chess = HostSession.Saved(data, "GameState_GlowChessState");
            // The game's result is not fixed, so won is read from the saved statistics and the
            // next asserts follow it. A loss must leave the level uncompleted and level 2 locked.
            bool won = (int) state["_Statistics"]["_GlowChessWins"] == 1;
            Assert.Equal(won ? 1 : 0, (int) state["_Statistics"]["_CampainSinglePlayerWins"]);
            Assert.Equal(won, (bool) chess["_MissionStats"][0]["_Levels"][0]["_Completed"]);
            Assert.Matches(won ? "Level-2 \\[tap\\][^\\n]*\\n\\s+Title \"2\"" : "Level-2 \\[tap\\][^\\n]*\\n\\s+Locked \"locked\"", mapAfter);
            Assert.False((bool) chess["_TriggerOnBoardingTutorial"]);
        }

        [Fact]
        public void SelectGamePopupOfTheChessMenuClosesAndThePickerSwitchesBackToTicTacToe()
        {
            string data = HostSession.NewDataDir();

            // Screen 0 is taken with the select popup open, 1 after closing it, and 2 after Back
            // from the picker.
            string output = HostSession.Run(data, "click _PlayButton 2", "click _SelectGameButton", "show", "click CloseButton", "show",
                "click Back", "show", "quit");

            string popup = HostSession.Screen(output, 0);
            Assert.Contains("GameSelectPopup", popup);
            Assert.DoesNotContain("Forward [button]", popup);
            Assert.DoesNotContain("Exception", output);
            Assert.DoesNotContain("GameSelectPopup", HostSession.Screen(output, 1));
            Assert.Contains("Forward [button]", HostSession.Screen(output, 1));
            Assert.Contains("MainMenuScreen", HostSession.Screen(output, 2));
            // After Back, the saved current game id must be 0.
            Assert.Equal(0, (int) HostSession.Saved(data, "GameState")["_CurrentGameId"]);
        }

        // Taps cells of the size x size board until the game-over dialog shows: a random cell (uncovering a covered
        // piece, or selecting an own one), and after a selection one of that cell's neighbours (a move there).
        private static string PlayUntilGameOver(LiveHost host, int size)
        {
            // A fixed seed, so the same sequence of taps is tried on every run.
            var random = new Random(1);
            string before = host.Do("show");
            int selected = -1;
            // At most 400 taps. If no dialog appears, the last screen is returned and the caller's
            // GameOverDialog assert fails.
            for (int tap = 0; tap < 400; tap++)
            {
                int cell = selected < 0 ? random.Next(size * size) : Neighbour(selected, size, random);
                host.Do("click GridCell-" + cell);
                host.Do("wait 0.5");
                string screen = host.Do("show");
                if (screen.Contains("GameOverDialog"))
                    return screen;
                // A tap counts as a selection when the screen then lists more ChessPiece2D(Clone)
                // entries than before and it is still the player's turn. The next tap then goes to
                // a neighbour of that cell. Any other outcome, and any tap made after a selection,
                // resets to a random cell.
                bool moreShown = Count(screen, "ChessPiece2D(Clone)") > Count(before, "ChessPiece2D(Clone)");
                selected = selected < 0 && moreShown && screen.Contains("_TurnText \"Player\"") ? cell : -1;
                before = screen;
            }

            return host.Do("show");
        }

        private static int Neighbour(int cell, int size, Random random)
        {
            while (true)
            {
                // The cell index is y * size + x; for example, cell 5 on a 3x3 board is (2,1). A
                // step right from there gives x = 3, off the board, so the loop draws another
                // direction. Every cell of a board of size 2 or more has an in-board neighbour, so
                // the loop ends.
                int x = cell % size, y = cell / size;
                switch (random.Next(4))
                {
                    case 0: x++; break;
                    case 1: x--; break;
                    case 2: y++; break;
                    default: y--; break;
                }
                if (x >= 0 && x < size && y >= 0 && y < size)
                    return y * size + x;
            }
        }

        private static int Count(string text, string part)
        {
            // Splitting on the text gives one more piece than there are non-overlapping matches.
            // For example, "a-b-" split on "-" gives three pieces, a count of 2.
            return text.Split(new[] {part}, StringSplitOptions.None).Length - 1;
        }

        // The tap on a chess campaign level loads the board; it must not also land on the new board.
        [Fact]
        public void TheTapThatLoadsTheChessBoardLeavesTheBoardUntouched()
        {
            string data = HostSession.NewDataDir();

            // The first visit skips the tutorial with _FinishButton and goes back. On the second
            // visit the Level-1 tap goes straight to the board, which the show then reads.
            string output = HostSession.Run(data, "click _PlayButton 2", "click _SinglePlayer", "click Level-1", "click _FinishButton",
                "click _BackButton", "click _SinglePlayer", "click Level-1", "show", "quit");

            string board = HostSession.Screen(output);
            Assert.Contains("GridCell-0 [tap]", board);
            Assert.DoesNotContain("Figure", board);
        }

        // The league button of the chess custom game leads back to that screen, not to the tic-tac-toe one.
        [Fact]
        public void TheLeagueButtonOfTheChessCustomGameLeadsBackToIt()
        {
            string data = HostSession.NewDataDir();
            // A first run creates the saved GameState; Seed parses that existing key and cannot
            // add a missing one.
            HostSession.Run(data, "quit");
            // With _LeaderboardActive set, the league button opens PlaySomeGamesScreen, and back
            // must return to the chess custom screen.
            OptionsProfileTests.Seed(data, "GameState", s => s["_LeaderboardActive"] = true);

            string output = HostSession.Run(data, "click _PlayButton 2", "click _SinglePlayer", "click _CustomButton",
                "click _ButonScript", "show", "back", "show", "quit");

            Assert.Contains("PlaySomeGamesScreen(Clone)", HostSession.Screen(output, 0));
            Assert.Contains("CustomChessSingleplayerScreen(Clone)", HostSession.Screen(output, 1));
        }

        // The options popup over the chess board (shown outside the ScreenHolder there) closes.
        [Fact]
        public void OptionsOverTheChessBoardClose()
        {
            string output = HostSession.Run(HostSession.NewDataDir(), "click _PlayButton 2", "click _SinglePlayer",
                "click Level-1", "click OptionsButton", "show", "click CloseButton", "show", "quit");

            // Screen 0 is taken with the popup open, and screen 1 must show the chess game without
            // it.
            Assert.Contains("OptionsPopup(Clone)", HostSession.Screen(output, 0));
            Assert.Contains("ChessGame", HostSession.Screen(output, 1));
            Assert.DoesNotContain("OptionsPopup", HostSession.Screen(output, 1));
        }
    }
}
