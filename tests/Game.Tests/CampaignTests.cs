/*
 * End-to-end checks of the tic-tac-toe campaign map, driven through HostSession. Each test starts
 * the host on a data folder, types clicks and waits, and reads the text that each "show" printed.
 * Screen(output, n) picks the n-th such dump, so the order of the "show" commands in a script
 * decides which index each assertion reads. The second test runs twice on one data folder to check
 * that progress survives a restart. The third runs the shared WinTutorialLevel script twice, with
 * a progress clear in between.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class CampaignTests
    {
        [Fact]
        public void CampaignMapShowsMissionOneWithLevelOneOpenAndItsPopupDetails()
        {
            string output = HostSession.Run(HostSession.NewDataDir(),
                "click _PlayButton", "click _CampaignButton", "wait 2", "show", "click Level-1", "show", "quit");

            string map = HostSession.Screen(output, 0);
            Assert.Contains("Title \"Mission 1\"", map);
            // The regex ties the Level-1 line to the line after it. [^\n]* stays on the level's
            // own line, and \n\s+ requires the indented next line to hold the title. An open level
            // shows its number there; a locked one shows "locked".
            Assert.Matches("Level-1 \\[tap\\][^\\n]*\\n\\s+Title \"1\"", map);
            Assert.Matches("Level-2 \\[tap\\][^\\n]*\\n\\s+Locked \"locked\"", map);
            Assert.Matches("Mission2\\n\\s+Title \"Mission 2\"\\n\\s+Locked \"locked\"", map);

            // Index 1 is the second show, taken after clicking Level-1, so it holds that level's
            // popup.
            string popup = HostSession.Screen(output, 1);
            Assert.Contains("_LevelNumber \"1\"", popup);
            Assert.Contains("_Dificulty \"Tutorial\"", popup);
            Assert.Contains("_Size \"3x3\"", popup);
            Assert.Contains("_Reward \"10\"", popup);
            Assert.Contains("_Win \"0/1\"", popup);
        }

        [Fact]
        public void TutorialLevelWonUnlocksLevelTwoAndKeepsItsStarsAfterARestart()
        {
            string data = HostSession.NewDataDir();

            // Three taps on _ClickAbleArea, with waits between them, win the 3x3 tutorial level.
            // The first show comes right after the win. The second comes after _NextStageButton
            // has returned to the map.
            string output = HostSession.Run(data, "click _PlayButton", "click _CampaignButton", "wait 2", "click Level-1",
                "click PlayButton", "click _CloseHelpButton", "click _ClickAbleArea", "wait 2", "click _ClickAbleArea", "wait 2",
                "click _ClickAbleArea", "wait 3", "show", "click _NextStageButton", "wait 2", "show", "quit");

            Assert.Contains("_Tittle \"Congratulation\"", HostSession.Screen(output, 0));
            string map = HostSession.Screen(output, 1);
            Assert.Contains("Level-1 [tap] {FirstStar:starOn, SecondStar:starOn, ThirdStar:starOn, Completed", map);
            Assert.Matches("Level-2 \\[tap\\][^\\n]*\\n\\s+Title \"2\"", map);
            Assert.Matches("Level-3 \\[tap\\][^\\n]*\\n\\s+Locked \"locked\"", map);

            // A second host process on the same data folder starts from the saved state, and its
            // first click is on the hub item rather than _PlayButton. With no index, Screen reads
            // the last show.
            string restarted = HostSession.Screen(HostSession.Run(data, "click GameHubItem(Clone)", "click _CampaignButton", "wait 2", "show", "quit"));
            Assert.Contains("Level-1 [tap] {FirstStar:starOn, SecondStar:starOn, ThirdStar:starOn, Completed", restarted);
            Assert.Matches("Level-2 \\[tap\\][^\\n]*\\n\\s+Title \"2\"", restarted);
        }

        /// <summary>
        /// Shared script that opens level 1 and wins it the same way as the test above, ending back
        /// on the map. It expects the campaign map to be open already.
        /// </summary>
        private static readonly string[] WinTutorialLevel =
        {
            "click Level-1", "click PlayButton", "click _CloseHelpButton", "click _ClickAbleArea", "wait 2",
            "click _ClickAbleArea", "wait 2", "click _ClickAbleArea", "wait 3", "click _NextStageButton", "wait 2"
        };

        // Winning level 1 again after Options -> Clear progress opens level 2 again.
        [Fact]
        public void ClearedCampaignReopensLevelTwoWhenLevelOneIsWonAgain()
        {
            var commands = new List<string> {"click _PlayButton", "click _CampaignButton", "wait 2"};
            commands.AddRange(WinTutorialLevel);
            // Progress is cleared between the two wins, so the final map shows level 2 open only
            // because of the second win.
            commands.AddRange(new[] {"click OptionsButton", "click ClearProgressButton", "click CloseButton"});
            commands.AddRange(WinTutorialLevel);
            commands.AddRange(new[] {"show", "quit"});

            string map = HostSession.Screen(HostSession.Run(HostSession.NewDataDir(), commands.ToArray()));

            Assert.Matches("Level-2 \\[tap\\][^\\n]*\\n\\s+Title \"2\"", map);
        }
    }
}
