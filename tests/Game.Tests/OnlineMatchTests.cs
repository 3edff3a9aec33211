using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    public class OnlineMatchTests
    {
        [Fact]
        public void HostedOnlineMatchEndsInTheGameOverPopupSavesTheResultAndGoesBackToTheLobby()
        {
            string data = HostSession.NewDataDir();
            string lobby, end, back;
            using (var host = new LiveHost(data))
            {
                host.Do("click _PlayButton");
                host.Do("click _MultiplayerButton");
                host.Do("click _Online");
                host.Do("wait 8");
                lobby = host.Do("show");
                host.Do("click _HostButton");
                host.Do("click PlayButton"); // the first board and symbols: 3x3, three in a row
                host.Do("wait 4");
                end = PlayUntilGameOver(host);
                host.Do("click _BackToMenuButton");
                back = host.Do("show");
            }

            Assert.Contains("OponentRow(Clone)", lobby);
            Assert.Contains("CampaingGameOverPopup", end);
            Assert.Contains("MultiplayerLobyScreen", back);

            // the popup shows the score change of the result (+reward, -penalty, none for a draw); it is saved
            string shown = Regex.Match(end, "_ScoreWin \"([+-]\\d+)?\"").Groups[1].Value;
            int change = shown == "" ? 0 : int.Parse(shown);
            var state = HostSession.Saved(data, "GameState");
            Assert.Equal(change, (int) state["Experience"]);
            Assert.Equal(end.Contains("\"Congratulation\"") ? 1 : 0, (int) state["_Statistics"]["_MultiplayerWins"]);
            Assert.Equal(end.Contains("\"Congratulation\""), change > 0);
        }

        // Plays the first empty tile whenever one is free (the opponent answers after a delay) until the game-over
        // popup shows; returns that screen.
        private static string PlayUntilGameOver(LiveHost host)
        {
            for (int turn = 0; turn < 40; turn++)
            {
                string screen = host.Do("show");
                if (screen.Contains("GameOverPopup"))
                    return screen;
                int empty = SinglePlayerTests.FirstEmptyTile(screen);
                if (empty >= 0)
                    host.Do("click Tile(Clone) " + (empty + 1));
                host.Do("wait 2");
            }

            return host.Do("show");
        }

        // Back on the panel shown when the online opponent is idle hides it (the idle check is real time).
        [Fact]
        public void DisconnectPanelHidesOnBack()
        {
            string idle, back;
            using (var host = new LiveHost(HostSession.NewDataDir()))
            {
                host.Do("click _PlayButton");
                host.Do("click _MultiplayerButton");
                host.Do("click _Online");
                host.Do("wait 8");
                host.Do("click _HostButton");
                host.Do("click PlayButton");
                host.Do("wait 4");
                Thread.Sleep(21000);
                host.Do("wait 1");
                idle = host.Do("show");
                host.Do("click _BackButton");
                back = host.Do("show");
            }

            Assert.Contains("_DisconnectPanel", idle);
            Assert.DoesNotContain("_DisconnectPanel", back);
        }
    }
}
