/*
 * Checks the league button on the campaign map in two runs on one data folder. A fresh player
 * first sees the count of wins needed. After the saved name and score are edited in prefs.json,
 * the player sees the leaderboard with their own row. The file is rewritten between the runs
 * because each run reads the saved state at start.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
    public class LeaderboardTests
    {
        [Fact]
        public void TheLeagueButtonAsksForGamesFirstThenShowsTheLeagueWithThePlayer()
        {
            string data = HostSession.NewDataDir();
            string first = HostSession.Run(data, "click _PlayButton", "click _CampaignButton", "click LeagueButton", "show",
                "click _DoneButton", "show", "quit");
            OptionsProfileTests.Seed(data, "GameState", s => s["_PlayerName"] = "Zora");
            var prefs = HostSession.Prefs(data);
            // The score is stored like every other saved key here, as a string under "strings".
            prefs["strings"]["GameState_Score"] = "120";
            File.WriteAllText(Path.Combine(data, "prefs.json"), prefs.ToString());

            string second = HostSession.Run(data, "click _PlayButton", "click _CampaignButton", "click LeagueButton", "show",
                "back", "show", "quit");

            // No wins yet out of the eight shown as needed, and _DoneButton returns to the
            // campaign map.
            Assert.Contains("_WinsNeeded \"0/8\"", HostSession.Screen(first, 0));
            Assert.Contains("SagaCampaignScreen(Clone)", HostSession.Screen(first, 1));
            string board = HostSession.Screen(second, 0);
            Assert.Contains("LeaderboardScreen(Clone)", board);
            Assert.Contains("_PlayerLeagueText \"Starting League\"", board);
            Assert.Contains("_LeagueLabelText \"Players Move Up to Bronze League\"", board);
            Assert.Contains("PlayerScoreRow49", board);
            Assert.Contains("_PlayerUsernameText \"Zora\"", board);
            Assert.Contains("_PlayerScoreText \"120\"", board);
            Assert.Contains("SagaCampaignScreen(Clone)", HostSession.Screen(second, 1));
            var saved = HostSession.Saved(data, "LeaderboardStore");
            Assert.Equal("Zora", (string) saved["_Player"]["_Username"]);
            // The saved board lists 50 players and keeps the edited name as the player's username.
            Assert.Equal(50, ((JArray) saved["_Players"]).Count);
        }
    }
}
