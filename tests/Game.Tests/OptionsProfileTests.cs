/*
 * End-to-end checks of options, the profile, achievements, server config messages and
 * notifications, plus the helpers they share. Seed and SeedServerConfig edit saved values in
 * prefs.json between runs. A test therefore runs the host once to create the saved state and then
 * starts it again. PlayBestUntilGameOver reads the 3x3 board from the screen and picks each circle
 * move by a full minimax search with Value and Play over the eight Lines. Other test classes call
 * Seed as well.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
    public class OptionsProfileTests
    {
        [Fact]
        public void OptionsToggleAndSaveTheSettingsBuyingNoAdsStaysUnpaidAndExitQuits()
        {
            string data = HostSession.NewDataDir();
            HostSession.Run(data, "quit");
            // Level 2 is unlocked before the run so that ClearProgressButton has something to
            // undo; the last assert finds it locked again.
            Seed(data, "GameState_TicTacToeState", s => s["_MissionStats"][0]["_Levels"][1]["_IsLocked"] = false);
            string options, help, exit, quit;
            using (var host = new LiveHost(data))
            {
                host.Do("click _PlayButton");
                host.Do("click OptionsButton");
                options = host.Do("show");
                host.Do("click MusicButton");
                host.Do("click SoundButton");
                // The no-ads button is clicked, yet the owned product list must stay empty.
                host.Do("click AdsButton");
                host.Do("click ClearProgressButton");
                host.Do("click HelpButton");
                help = host.Do("show");
                host.Do("click CloseButton");
                host.Do("click ExitButton");
                exit = host.Do("show");
                // The second ExitButton is the one in the exit popup, and what it prints contains
                // the Application.Quit line.
                quit = host.Do("click ExitButton");
            }

            Assert.Contains("OptionsPopup(Clone)", options);
            Assert.Contains("Caption \"Clear progress\"", options);
            Assert.Contains("HelpTurotialPopup(Clone)", help);
            Assert.Contains("Caption \"Inspector Boost\"", help);
            Assert.Contains("ExitGamePopup(Clone)", exit);
            Assert.Contains("Application.Quit", quit);
            var state = HostSession.Saved(data, "GameState");
            Assert.False((bool) state["IsMusicEnabled"]);
            Assert.False((bool) state["IsSoundEnabled"]);
            // Notifications were not toggled, so they stay enabled.
            Assert.True((bool) state["IsNotificationsEnabled"]);
            Assert.Empty(JArray.Parse((string) HostSession.Prefs(data)["strings"]["GameState_ProductOwnedIdList"]));
            Assert.True((bool) HostSession.Saved(data, "GameState_TicTacToeState")["_MissionStats"][0]["_Levels"][1]["_IsLocked"]);
        }

        [Fact]
        public void ProfileShowsWinsScoreAndAchievementsAndRenamesThePlayer()
        {
            string data = HostSession.NewDataDir();
            string profile, renamed;
            using (var host = new LiveHost(data))
            {
                host.Do("click _PlayButton");
                host.Do("click OptionsButton");
                host.Do("click PlayerProfileButton");
                profile = host.Do("show");
                host.Do("click _EditNameButton");
                // The first _EditNameButton click starts editing, type fills the input, and the
                // second click keeps the name.
                host.Do("type _PlayernameInput Zora");
                host.Do("click _EditNameButton");
                renamed = host.Do("show");
            }

            Assert.Contains("PlayerScreenPopup(Clone)", profile);
            Assert.Contains("_SingleplayerWinsText \"0\"", profile);
            // Thirteen achievements in all: 8 plain and 5 league ones. Count matches whole lines
            // only.
            Assert.Contains("_AchievmentsText \"ACHIEVEMENTS 0/13:\"", profile);
            Assert.Equal(8, Count(profile, "Achievement(Clone)"));
            Assert.Equal(5, Count(profile, "LeagueAchievement(Clone)"));
            Assert.Contains("_PlayerNameText \"Zora\"", renamed);
            Assert.Contains("_UsernameLabel \"Zora\"", renamed);
            Assert.Equal("Zora", (string) HostSession.Saved(data, "GameState")["_PlayerName"]);
        }

        [Fact]
        public void TheFifthSinglePlayerWinShowsTheAchievementNotice()
        {
            string data = HostSession.NewDataDir();
            HostSession.Run(data, "quit");
            // Four saved wins, so the next custom-game win is the fifth.
            Seed(data, "GameState_Statistics", s => s["_CustomSingleplayerWins"] = 4);
            string won = null, panel;
            using (var host = new LiveHost(data))
            {
                // The _HeadButton and _DropButton pairs choose dropdown entries by index before
                // the game starts.
                foreach (var command in new[] {"click _PlayButton", "click _SinglePlayerButton", "click _CustomSingleplayerButton",
                             "click _HeadButton 1", "click _DropButton 1", "click _HeadButton 3", "click _DropButton 1", "click PlayButton", "wait 3"})
                    host.Do(command);
                // Up to 12 games are played, and a draw or loss is replayed with _PlayAgainButton.
                // If none is won, won stays null and the NotNull assert fails.
                for (int game = 0; game < 12 && won == null; game++)
                {
                    string end = PlayBestUntilGameOver(host);
                    if (end.Contains("\"Congratulation\""))
                        won = end;
                    else
                        host.Do("click _PlayAgainButton");
                    host.Do("wait 3");
                }
                Assert.NotNull(won);
                host.Do("click AchievementNotification(Clone)");
                panel = host.Do("show");
            }

            // Only the text from the notification onward is searched, so the 5 and the title must
            // come from the notice.
            string notice = won.Substring(won.IndexOf("AchievementNotification(Clone)", StringComparison.Ordinal));
            Assert.Contains("_MiddleText \"5\"", notice);
            Assert.Contains("_TitleText \"single player wins\"", notice);
            Assert.DoesNotContain("AchievementNotification(Clone)", panel);
            Assert.Contains("_AchievmentsText \"ACHIEVEMENTS 1/13:\"", panel);
        }

        [Fact]
        public void TheServerConfigAsksForAnUpdateAndUpdateOpensTheStore()
        {
            string data = HostSession.NewDataDir();
            HostSession.Run(data, "quit");
            SeedServerConfig(data, c =>
            {
                c["ShowUpdateMessage"] = true;
                c["AppVersionRequired"] = 99;
                c["UpdateMessage"] = "A new version is out";
            });

            // The popup is read after 16 seconds of host waiting. The store link is checked in the
            // whole output, and the popup must be gone from the second screen.
            string output = HostSession.Run(data, "wait 16", "show", "click UpdateButton", "show", "quit");

            Assert.Contains("_UpdateMessage \"A new version is out\"", HostSession.Screen(output, 0));
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", output);
            Assert.DoesNotContain("UpdateVersionPopup", HostSession.Screen(output, 1));
            // Pressing update also records _RewardedUpdate in the CheckUpdateId save.
            Assert.True((bool) HostSession.Saved(data, "CheckUpdateId")["_RewardedUpdate"]);
        }

        [Fact]
        public void CrossPromotionShowsOnlyWhenTheServerEnablesItAndOpensThePromotedGame()
        {
            string data = HostSession.NewDataDir();
            // This run checks that no popup shows by default and creates the saved server config
            // that SeedServerConfig copies.
            string first = HostSession.Run(data, "wait 3", "show", "quit");
            SeedServerConfig(data, c =>
            {
                c["CrossPromoConfig"]["Enabled"] = true;
                c["CrossPromoConfig"]["EnabledSessionStart"] = 1.0;
                c["CrossPromoConfig"]["ShowFromSession"] = 2;
            });

            string output = HostSession.Run(data, "wait 3", "show", "click MoreGameButton", "show", "quit");

            Assert.DoesNotContain("CrossPromoGamePopup", HostSession.Screen(first));
            Assert.Contains("CrossPromoGamePopup(Clone)", HostSession.Screen(output, 0));
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=air.pop.bubble.puzzle.game", output);
            Assert.DoesNotContain("CrossPromoGamePopup", HostSession.Screen(output, 1));
        }

        [Fact]
        public void LeavingSetsTheRemindersAndComingBackCancelsThem()
        {
            string data = HostSession.NewDataDir();

            string output = HostSession.Run(data, "quit");

            // A run that only quits. The reminder for 1557 is cancelled before "ready" is printed,
            // and the reminders are set after it, on exit. The delays are one day, three days and
            // fifteen minutes.
            int ready = output.IndexOf("ready", StringComparison.Ordinal);
            Assert.Contains("Notification 1557 cancelled", output.Substring(0, ready));
            Assert.Contains("Notification 1557 in 86400s: Tic Tac Toe", output.Substring(ready));
            Assert.Contains("Notification 1558 in 259200s: Tic Tac Toe", output.Substring(ready));
            Assert.Contains("Notification 1560 in 900s: New game unlocked", output.Substring(ready));
        }

        [Fact]
        public void TheGameModeIconShowsTheModesRules()
        {
            string data = HostSession.NewDataDir();
            string rules, back;
            using (var host = new LiveHost(data))
            {
                // A custom game with entry 2 of dropdown 4; the rules popup then names that mode.
                foreach (var command in new[] {"click _PlayButton", "click _SinglePlayerButton", "click _CustomSingleplayerButton",
                             "click _HeadButton 4", "click _DropButton 2", "click PlayButton", "wait 4"})
                    host.Do(command);
                host.Do("click GameModeIcon(Clone)");
                rules = host.Do("show");
                host.Do("click CloseButton");
                back = host.Do("show");
            }

            Assert.Contains("ModeTutorialPopup(Clone)", rules);
            Assert.Contains("_Title \"RandomBlockedTiles\"", rules);
            Assert.Contains("CustomSingleplayerGridScreen(Clone)", back);
            Assert.DoesNotContain("ModeTutorialPopup", back);
        }

        // Plays the best 3x3 move for the player's circles each turn until the game over popup shows; returns that screen.
        private static string PlayBestUntilGameOver(LiveHost host)
        {
            for (int turn = 0; turn < 30; turn++)
            {
                string screen = host.Do("show");
                if (screen.Contains("GameOverPopup"))
                    return screen;
                // Each Tile(Clone) line becomes one cell, 'O', 'X' or '.', in screen order, so the
                // cells are indexed 0..8 like Lines.
                char[] board = screen.Split('\n').Where(l => l.Contains("Tile(Clone)"))
                    .Select(l => l.Contains("_SpriteCircle") ? 'O' : l.Contains("_SpriteCross") ? 'X' : '.').ToArray();
                // Picks the free cell whose board has the highest value with crosses to move.
                // OrderByDescending is stable, so ties keep the lowest index. Tile clicks count
                // from one, hence best + 1.
                int best = Enumerable.Range(0, 9).Where(i => board[i] == '.').OrderByDescending(i => Value(Play(board, i, 'O'), 'X')).First();
                host.Do("click Tile(Clone) " + (best + 1));
                host.Do("wait 2");
            }

            return host.Do("show");
        }

        /// <summary>
        /// Three rows, three columns and two diagonals, as cell indexes read row by row.
        /// </summary>
        private static readonly int[][] Lines =
        {
            new[] {0, 1, 2}, new[] {3, 4, 5}, new[] {6, 7, 8}, new[] {0, 3, 6},
            new[] {1, 4, 7}, new[] {2, 5, 8}, new[] {0, 4, 8}, new[] {2, 4, 6}
        };

        // Minimax value of the board for the circles, with turn to move.
        private static int Value(char[] board, char turn)
        {
            // A completed line ends the search: +1 when circles own it, -1 for crosses.
            foreach (var line in Lines)
                if (board[line[0]] != '.' && board[line[0]] == board[line[1]] && board[line[1]] == board[line[2]])
                    return board[line[0]] == 'O' ? 1 : -1;
            // Otherwise every free cell is tried, with the turn passed to the other side.
            var values = Enumerable.Range(0, 9).Where(i => board[i] == '.').Select(i => Value(Play(board, i, turn), turn == 'O' ? 'X' : 'O')).ToList();
            // A full board with no line is a draw and scores 0.
            if (values.Count == 0)
                return 0;
            // Circles take the highest value and crosses the lowest. If circles can complete a
            // line now, for example, one child returns 1 and Max gives 1.
            return turn == 'O' ? values.Max() : values.Min();
        }

        private static char[] Play(char[] board, int index, char symbol)
        {
            // Works on a copy, so the caller's board and the other branches of the search stay
            // unchanged.
            var next = (char[]) board.Clone();
            next[index] = symbol;
            return next;
        }

        private static int Count(string text, string line)
        {
            // Counts whole trimmed lines equal to the text. LeagueAchievement(Clone) is therefore
            // not counted when counting Achievement(Clone).
            return text.Split('\n').Count(l => l.Trim() == line);
        }

        // Changes one saved JSON value before the next start.
        internal static void Seed(string data, string key, Action<JObject> change)
        {
            var prefs = HostSession.Prefs(data);
            // The key must already exist, and its value is JSON stored inside a string.
            var value = JObject.Parse((string) prefs["strings"][key]);
            change(value);
            // The value is written back compact, as a string, and then the whole file is
            // rewritten.
            prefs["strings"][key] = value.ToString(Formatting.None);
            File.WriteAllText(Path.Combine(data, "prefs.json"), prefs.ToString());
        }

        // A saved server config newer than the server's, for whichever company the next start draws.
        private static void SeedServerConfig(string data, Action<JObject> change)
        {
            var prefs = HostSession.Prefs(data);
            var strings = (JObject) prefs["strings"];
            // The first saved CurrentServerConfig_ entry is the base for both keys written below.
            string saved = (string) strings.Properties().First(p => p.Name.StartsWith("CurrentServerConfig_")).Value;
            foreach (var company in new[] {"ArcadeSystem", "NORDEDOR"})
            {
                var config = JObject.Parse(saved);
                // The version is set before the change runs, so a change could still override it.
                config["Version"] = 99;
                change(config);
                // Both keys get the same edited config, replacing any earlier value.
                strings["CurrentServerConfig_" + company] = config.ToString(Formatting.None);
            }

            File.WriteAllText(Path.Combine(data, "prefs.json"), prefs.ToString());
        }
    }
}
