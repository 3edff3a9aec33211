/*
 * Drives boosts, the shop, rewarded videos and the daily bonus through a live game, using a data
 * directory whose prefs.json the helpers seed, edit and read. The prefs keep their state under
 * "strings" as JSON text, so every change parses a value, edits it and writes it back as a string.
 * Saves are always changed before a host starts. Results are read from disk only after the using
 * block has ended the LiveHost. Store purchases are expected to be declined, so every purchase
 * test checks that nothing was granted.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
    public class ShopBoostTests
    {

        // Level 2 of the campaign brings Rewind into play; a custom game then offers it, and Rewind takes back the
        // last move of each side.
        [Fact]
        public void RewindUnlockedByTheCampaignTakesBackAMoveOfEachSide()
        {
            string data = HostSession.NewDataDir();
            // This first run only creates a save, which the edit below then changes.
            HostSession.Run(data, "quit");
            // Level 2 is index 1, and it has to be unlocked in both the mission stats and the
            // level stats before Level-2 can be clicked.
            EditSave(data, save =>
            {
                var ttt = JObject.Parse((string) save["GameState_TicTacToeState"]);
                ttt["_MissionStats"][0]["_Levels"][1]["_IsLocked"] = false;
                save["GameState_TicTacToeState"] = ttt.ToString();
                var levels = JArray.Parse((string) save["GameState_LevelStats"]);
                levels[1]["_Locked"] = false;
                save["GameState_LevelStats"] = levels.ToString();
            });
            HostSession.Run(data, "click _PlayButton", "click _CampaignButton", "click Level-2", "click PlayButton", "wait 2", "quit");
            // After playing level 2, exactly one boost type is unlocked, stored as "0". The next
            // edit then gives that type, Rewind, one use.
            Assert.Equal(new[] {"0"}, TicTacToeState(data)["_BoostTypesUnlocked"].Select(x => (string) x));
            EditSave(data, save => SetBoosts(save, 1, 0, 0));

            string before, after;
            using (var host = new LiveHost(data))
            {
                // Two own moves, each answered by the AI, give 4 stones before Rewind. Taking back
                // one move of each side leaves 2, which is the "before minus 2" checked below.
                StartCustomGame(host);
                PlayFirstEmptyTile(host);
                before = PlayFirstEmptyTile(host);
                host.Do("click BoostButton(Clone)");
                host.Do("wait 2");
                after = host.Do("show");
            }

            // Only one boost type is unlocked, so exactly one boost button is on screen.
            Assert.Single(Lines(before, "BoostButton(Clone)"));
            Assert.Equal(Stones(before) - 2, Stones(after));
            // Once the last use is spent, the button shows "+" instead of a count. Both the saved
            // boosts and the usage statistics record the single use.
            Assert.Contains("_BoostRemainingText \"+\"", after);
            Assert.Equal(0, (int) Boosts(data)["Rewind"]);
            Assert.Equal(1, (int) Statistics(data)["_BoostUses"]["Rewind"]);
        }

        // A boost with no uses left offers the store's products of that boost; the store answers unpaid.
        [Fact]
        public void BoostWithNoUsesOffersItsProductsAndAPurchaseGrantsNothing()
        {
            string data = HostSession.NewDataDir();
            // All three types are unlocked with zero uses, so pressing a boost opens its store
            // offer rather than using it.
            SeedBoosts(data, 0, 0, 0);
            string offer, output, after;
            using (var host = new LiveHost(data))
            {
                StartCustomGame(host);
                // The second boost button is clicked here, and the caption check below expects it
                // to be the Inspector boost.
                host.Do("click BoostButton(Clone) 2");
                offer = host.Do("show");
                // Buy button 1 corresponds to inspector_5, and the declined purchase is read from
                // the click's own output.
                output = host.Do("click BuyButton 1");
                host.Do("wait 2");
                after = host.Do("show");
            }

            Assert.Contains("_Caption \"Inspector Boost\"", offer);
            Assert.Contains("_ProductName \"inspector_5\"", offer);
            Assert.Contains("_ProductName \"inspector_10\"", offer);
            Assert.Contains("_ProductPrice \"$0.99\"", offer);
            Assert.Contains("purchase of inspector_5 declined", output);
            // The shop popup stays open and no reward popup follows, matching the Inspector count
            // that remains at 0.
            Assert.Contains("BoostVideoShopPopup", after);
            Assert.DoesNotContain("VideoWatchedPopup", after);
            Assert.Equal(0, (int) Boosts(data)["Inspector"]);
        }

        // The campaign's video button offers a video; watched, it gives 2 or 3 of an unlocked boost.
        [Fact]
        public void RewardedVideoGivesTwoOrThreeOfABoost()
        {
            string data = HostSession.NewDataDir();
            SeedBoosts(data, 0, 0, 0);
            string offer, won;
            using (var host = new LiveHost(data))
            {
                host.Do("click _PlayButton");
                host.Do("click _CampaignButton");
                host.Do("click VideoButton");
                offer = host.Do("show");
                // The done button completes the offered video, and the reward popup it brings up
                // is captured next.
                host.Do("click _DoneButton");
                won = host.Do("show");
            }

            Assert.Contains("_RewardText \"Watch a video to get boosts\"", offer);
            Assert.Contains("VideoWatchedPopup", won);
            // The boost type granted is not fixed, so the uses of all types are summed. For
            // example, 3 Inspector and 0 of the others gives "+ 3 x".
            int total = Boosts(data).Properties().Sum(p => (int) p.Value);
            Assert.Contains("_NumberText \"+ " + total + " x\"", won);
            Assert.InRange(total, 2, 3);
            // One video is used here, leaving 4 videos.
            Assert.Equal(4, (int) TicTacToeState(data)["_BoostVideosRemaining"]);
        }

        // The shop lists the store's products; buying one fails (unpaid) and grants nothing.
        [Fact]
        public void ShopListsProductsAndAPurchaseGrantsNothing()
        {
            string data = HostSession.NewDataDir();
            SeedBoosts(data, 0, 0, 0);
            string shop, output;
            using (var host = new LiveHost(data))
            {
                OpenShop(host);
                shop = host.Do("show");
                // Buy button 4 corresponds to rewind_5, as the declined-purchase message shows.
                output = host.Do("click BuyButton 4");
                host.Do("wait 2");
            }

            Assert.Contains("ShopScreen", shop);
            Assert.Contains("_CaptionText \"remove_ads\"", shop);
            Assert.Contains("_CaptionText \"rewind_5\"", shop);
            Assert.Contains("_PriceText \"$0.99\"", shop);
            Assert.Contains("purchase of rewind_5 declined", output);
            Assert.Equal(0, (int) Boosts(data)["Rewind"]);
        }

        // The in-game menu's Shop opens the shop popup; its purchases fail (unpaid): no product is owned.
        [Fact]
        public void ShopPopupPurchasesGrantNothing()
        {
            // There is no seeding, so this runs on a fresh data directory with whatever defaults
            // the game writes.
            string data = HostSession.NewDataDir();
            string popup, output, after;
            using (var host = new LiveHost(data))
            {
                StartCustomGame(host);
                host.Do("click MenuButton");
                host.Do("click ShopButton");
                popup = host.Do("show");
                output = host.Do("click _RemoveAdsButton");
                // Both purchase outputs are joined so that each declined message can be checked in
                // a single string. The undo button's product is special_offer.
                output += host.Do("click _UnlimitedUndoButton");
                host.Do("click _DoneButton");
                after = host.Do("show");
            }

            Assert.Contains("_RemoveAdsButton [button]", popup);
            Assert.Contains("_UnlimitedUndoButton [button]", popup);
            Assert.Contains("purchase of remove_ads declined", output);
            Assert.Contains("purchase of special_offer declined", output);
            // Done closes the popup and returns to the custom game, and no product id is saved as
            // owned.
            Assert.Contains("CustomSingleplayerGridScreen", after);
            Assert.Empty(JArray.Parse((string) Save(data)["GameState_ProductOwnedIdList"]));
        }

        // The daily bonus: shuffle the cups, pick one: its boosts are added, and it locks for 22 hours. A streak whose
        // last pickup lies a year back, on the same day of the month, starts again.
        [Fact]
        public void DailyBonusCupGivesItsBoostsAndLocksFor22Hours()
        {
            string data = HostSession.NewDataDir();
            SeedBoosts(data, 0, 0, 0);
            // This replaces the whole GameState value with only a daily bonus state: a pickup one
            // year ago and a streak of 3. That pickup is old enough to reset the streak.
            EditSave(data, save => save["GameState"] = new JObject
            {
                ["_DailyBonusState"] = new JObject {["_LastPickup"] = DateTime.UtcNow.AddYears(-1), ["_ConsecutiveDaysPicked"] = 3}
            }.ToString());
            string output, locked;
            using (var host = new LiveHost(data))
            {
                OpenShop(host);
                host.Do("click _DailybonusButton");
                host.Do("click _TriggerDailyBonusButton");
                // The wait lets the cup shuffle finish before a cup can be picked.
                host.Do("wait 12");
                output = host.Do("click Cup1");
                output += host.Do("wait 6");
                locked = host.Do("show");
            }

            // 79200 seconds is 22 hours × 3600. The timer below reads 21h 59m because some seconds
            // have already passed by the time the screen is shown.
            Assert.Contains("Notification 1557 in 79200s: Daily bonus", output);
            Assert.Matches("_LockedDailyBonus\\n\\s+_DailyBonusTimer \"21h 59m", locked);
            Assert.Equal(2, Boosts(data).Properties().Sum(p => (int) p.Value));
            Assert.Contains("DailyBonusTimer", (string) Save(data)["TimeManagerId"]);
            // The old streak of 3 restarts, so this pickup counts as day 1.
            Assert.Equal(1, (int) JObject.Parse((string) Save(data)["GameState"])["_DailyBonusState"]["_ConsecutiveDaysPicked"]);
        }

        /// <summary>
        /// Opens a custom single-player game with the default options and waits for the board.
        /// </summary>
        private static void StartCustomGame(LiveHost host)
        {
            host.Do("click _PlayButton");
            host.Do("click _SinglePlayerButton");
            host.Do("click _CustomSingleplayerButton");
            host.Do("click PlayButton");
            host.Do("wait 3");
        }

        // The shop from the campaign's video offer (all boost types unlocked).
        private static void OpenShop(LiveHost host)
        {
            host.Do("click _PlayButton");
            host.Do("click _CampaignButton");
            host.Do("click VideoButton");
            host.Do("click _ShopButton");
        }

        // Plays the first empty tile and lets the AI answer; returns the screen then.
        private static string PlayFirstEmptyTile(LiveHost host)
        {
            // FirstEmptyTile counts from 0 in screen order, while tile clicks count from 1, hence
            // the +1.
            int empty = SinglePlayerTests.FirstEmptyTile(host.Do("show"));
            host.Do("click Tile(Clone) " + (empty + 1));
            host.Do("wait 2");
            return host.Do("show");
        }

        private static System.Collections.Generic.List<string> Lines(string screen, string name)
        {
            // Splits a screen dump into lines and keeps those naming the element, one line per
            // instance.
            return screen.Split('\n').Where(l => l.Contains(name)).ToList();
        }

        private static int Stones(string screen)
        {
            // A stone is a tile line carrying either sprite, so both sides' symbols are counted
            // together.
            return Lines(screen, "Tile(Clone)").Count(l => l.Contains("_SpriteCircle") || l.Contains("_SpriteCross"));
        }

        // A saved game with every boost type unlocked and these uses left.
        private static void SeedBoosts(string data, int rewind, int inspector, int blackOut)
        {
            // Overwrites prefs.json completely, with empty ints and floats. Any earlier save in
            // the directory is lost.
            var save = new JObject
            {
                ["GameState_TicTacToeState"] = new JObject {["_BoostTypesUnlocked"] = new JArray("Rewind", "Inspector", "BlackOut")}.ToString()
            };
            // SetBoosts needs GameState_TicTacToeState to exist already as a JSON string, which
            // the object above provides.
            SetBoosts(save, rewind, inspector, blackOut);
            File.WriteAllText(Path.Combine(data, "prefs.json"), new JObject {["ints"] = new JObject(), ["floats"] = new JObject(), ["strings"] = save}.ToString());
        }

        private static void SetBoosts(JObject save, int rewind, int inspector, int blackOut)
        {
            // The same counts go into two places, the state's _Boosts and the owned list. The
            // tests read the owned list back through Boosts.
            var boosts = new JObject {["Rewind"] = rewind, ["Inspector"] = inspector, ["BlackOut"] = blackOut};
            var ttt = JObject.Parse((string) save["GameState_TicTacToeState"]);
            ttt["_Boosts"] = boosts;
            save["GameState_TicTacToeState"] = ttt.ToString();
            save["GameState_BoostsOwnedList"] = boosts.ToString();
        }

        private static void EditSave(string data, Action<JObject> edit)
        {
            // Reads prefs.json, lets the action change the "strings" object in place, and writes
            // the whole file back.
            var prefs = HostSession.Prefs(data);
            edit((JObject) prefs["strings"]);
            File.WriteAllText(Path.Combine(data, "prefs.json"), prefs.ToString());
        }

        private static JObject Save(string data)
        {
            // Each call reads prefs.json again from disk, so it reflects the latest saved state.
            return (JObject) HostSession.Prefs(data)["strings"];
        }

        private static JObject TicTacToeState(string data)
        {
            return JObject.Parse((string) Save(data)["GameState_TicTacToeState"]);
        }

        private static JObject Boosts(string data)
        {
            return JObject.Parse((string) Save(data)["GameState_BoostsOwnedList"]);
        }

        private static JObject Statistics(string data)
        {
            return JObject.Parse((string) Save(data)["GameState_Statistics"]);
        }

        // Started offline (GAME_OFFLINE=1), a boost with none left shows the no-internet popup instead of its shop.
        [Fact]
        public void OfflineABoostWithNoneLeftShowsTheNoInternetPopup()
        {
            string data = HostSession.NewDataDir();
            // Hand-written prefs that unlock only Inspector, with 0 left. With a single boost, the
            // button click below needs no index.
            File.WriteAllText(Path.Combine(data, "prefs.json"), "{\"ints\":{},\"floats\":{},\"strings\":{\"GameState_TicTacToeState\":"
                + "\"{\\\"_BoostTypesUnlocked\\\":[\\\"Inspector\\\"],\\\"_Boosts\\\":{\\\"Inspector\\\":0}}\"}}");

            // GAME_OFFLINE=1 is passed ahead of the commands, and the single "show" is what
            // Screen(output) reads.
            string output = HostSession.RunWith(data, "GAME_OFFLINE=1", "click _PlayButton", "click _SinglePlayerButton",
                "click _CustomSingleplayerButton", "click PlayButton", "wait 3", "click BoostButton(Clone)", "show", "quit");

            Assert.Contains("Message \"No internet connection\"", HostSession.Screen(output));
            Assert.DoesNotContain("BoostVideoShopPopup", output);
        }
    }
}
