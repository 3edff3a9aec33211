/*
 * Prepares saved state by editing prefs.json directly, then runs the host again and reads its
 * screen. The first test lets a run create the leaderboard and timers. It then puts the player
 * first by rank and score and moves the league timer's expiry into the past, so the next start
 * ends the round. The second test writes a prefs file from scratch with three boost types
 * unlocked.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
    public class LeagueEndTests
    {
        // The league round's timer has run out with the player on top: the leaderboard moves the player up a league,
        // grants its achievement, shows the promotion popup and starts the next round, whose end notifications are set on exit.
        [Fact]
        public void TheRoundsEndPromotesTheTopPlayerAndStartsTheNextRound()
        {
            string data = HostSession.NewDataDir();
            // Only the score is set in advance. The run that follows creates LeaderboardStore and
            // TimeManagerId, which are edited below.
            File.WriteAllText(Path.Combine(data, "prefs.json"), "{\"strings\": {\"GameState_Score\": \"120\"}}");
            HostSession.Run(data, "click _PlayButton", "click _CampaignButton", "click LeagueButton", "quit");
            var prefs = HostSession.Prefs(data);
            var board = JObject.Parse((string) prefs["strings"]["LeaderboardStore"]);
            var rows = (JArray) board["_Players"];
            // The player's row is found by the _Id of _Player and moved to the front.
            var row = rows.First(r => (string) r["_Id"] == (string) board["_Player"]["_Id"]);
            row.Remove();
            rows.Insert(0, row);
            // Both the row and _Player get 10 more than the best score; a top score of 300, for
            // example, gives 310. The player then leads by score as well as by position.
            row["_Score"] = board["_Player"]["_Score"] = rows.Max(r => (int) r["_Score"]) + 10;
            // Ranks are renumbered from 1 to match the new order.
            for (int i = 0; i < rows.Count; i++)
                rows[i]["_Rank"] = i + 1;
            board["_Player"]["_Rank"] = 1;
            prefs["strings"]["LeaderboardStore"] = board.ToString();
            var timers = JObject.Parse((string) prefs["strings"]["TimeManagerId"]);
            // The expiry is long past, so the timer has run out by the next start.
            timers["_RunningTimer"]["LeaderboardLeagueTimer"]["_ExpirateDateTime"] = "2000-01-01T00:00:00Z";
            prefs["strings"]["TimeManagerId"] = timers.ToString();
            File.WriteAllText(Path.Combine(data, "prefs.json"), prefs.ToString());

            string output = HostSession.Run(data, "click _PlayButton", "click _CampaignButton", "click LeagueButton", "show", "quit");

            string screen = HostSession.Screen(output);
            Assert.Contains("LeaguePromotionPopup(Clone)", screen);
            Assert.Contains("_LeagueCaption \"Congratulations\\n  promoted.\"", screen);
            Assert.Contains("_PlayerLeagueText \"Bronze League\"", screen);
            Assert.Contains("_MiddleText \"Bronze\"", screen);
            // Only a prefix is checked, since the seconds left in the new round depend on how long
            // the run takes.
            Assert.Contains("_LeagueEndTime \"23:59:5", screen);
            Assert.Contains("League ends soon", output);
            Assert.Equal(2, (int) HostSession.Saved(data, "LeaderboardStore")["_League"]);
            Assert.True((bool) ((JArray) HostSession.Saved(data, "GameState_Statistics")["_Achievments"]).First(a => (int) a["Id"] == 9)["Unlocked"]);
        }

        // Every boost type unlocked and the daily bonus due: the Tic Tac Toe menu shows the daily bonus button, which opens the shop.
        [Fact]
        public void TheDailyBonusButtonShowsWhenTheBonusIsDueAndOpensTheShop()
        {
            string data = HostSession.NewDataDir();
            // The saved value is JSON held inside a JSON string, hence the doubly escaped quotes.
            File.WriteAllText(Path.Combine(data, "prefs.json"),
                "{\"strings\": {\"GameState_TicTacToeState\": \"{\\\"_BoostTypesUnlocked\\\": [\\\"Rewind\\\", \\\"Inspector\\\", \\\"BlackOut\\\"]}\"}}");

            string output = HostSession.Run(data, "show", "click _PlayButton", "wait 2", "show", "click DailyBonusButton(Clone)", "show", "quit");

            Assert.Contains("_QuitButton [button]", HostSession.Screen(output, 0));
            Assert.DoesNotContain("_BackButton", HostSession.Screen(output, 0));
            Assert.Contains("DailyBonusButton(Clone) [button]", HostSession.Screen(output, 1));
            Assert.DoesNotContain("_QuitButton", HostSession.Screen(output, 1));
            Assert.Contains("ShopScreen(Clone)", HostSession.Screen(output, 2));
            Assert.DoesNotContain("DailyBonusButton(Clone)", HostSession.Screen(output, 2));
        }
    }
}
