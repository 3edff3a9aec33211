using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
    public class BluetoothMatchTests
    {
        // Two copies of the game linked as two devices: one hosts, the other joins; each sees the other's name, the
        // match is played to its result on both, and the joiner's leaving ends it on the host.
        [Fact]
        public void TwoDevicesMeetInTheLobbyPlayAMatchToItsResultAndTheOneLeftIsTold()
        {
            string port = "GAME_BLUETOOTH_PORT=" + FreePort();
            string annLobby, bobLobby, annEnd, bobEnd, annLeft;
            using (var ann = new LiveHost(HostSession.NewDataDir(), port))
            using (var bob = new LiveHost(HostSession.NewDataDir(), port))
            {
                foreach (var command in new[] {"click _PlayButton", "click OptionsButton", "click PlayerProfileButton",
                             "click _EditNameButton", "type _PlayernameInput Bob", "click _EditNameButton", "back", "click CloseButton"})
                    bob.Do(command);
                foreach (var host in new[] {ann, bob})
                    foreach (var command in new[] {"click _PlayButton", "click _MultiplayerButton", "click _CreateBluetoothGameButton"})
                        host.Do(command);
                ann.Do("click _HostButton");
                bob.Do("click _JoinButton");
                ann.Do("wait 1");
                bob.Do("wait 1");
                annLobby = ann.Do("show");
                bobLobby = bob.Do("show");

                ann.Do("click _PlayButton");
                bob.Do("wait 2");
                ann.Do("wait 2");
                PlayUntilGameOver(ann, bob);
                annEnd = ann.Do("show");
                bobEnd = bob.Do("show");

                bob.Do("click _BackToMenuButton");
                ann.Do("wait 2");
                annLeft = ann.Do("show");
            }

            Assert.Contains("_OponentName \"Bob\"", annLobby); // Ann kept the default name, PLAYER
            Assert.Contains("_OponentName \"PLAYER\"", bobLobby);
            Assert.Contains("_PlayButton [button]", annLobby);
            Assert.DoesNotContain("_PlayButton", bobLobby);

            // first empty tiles in turn on the 5x5 board (four in a row): the one who starts wins on a diagonal
            Assert.Contains("CampaingGameOverPopup", annEnd);
            Assert.Contains("CampaingGameOverPopup", bobEnd);
            Assert.NotEqual(annEnd.Contains("\"Congratulation\""), bobEnd.Contains("\"Congratulation\""));

            Assert.Contains("BluetoothMultiplayerLobyScreen", annLeft);
            Assert.Contains("Bob joined the game\\nDisconnected", annLeft);
            Assert.DoesNotContain("_PlayButton", annLeft);
        }

        // Each in turn takes the moves the other sent (the frames of a wait) and taps the first empty tile, which only
        // the player whose turn it is places.
        private static void PlayUntilGameOver(LiveHost first, LiveHost second)
        {
            for (int turn = 0; turn < 60; turn++)
            {
                var host = turn % 2 == 0 ? first : second;
                host.Do("wait 0.5");
                string screen = host.Do("show");
                if (screen.Contains("GameOverPopup"))
                    break;
                host.Do("click Tile(Clone) " + (SinglePlayerTests.FirstEmptyTile(screen) + 1));
            }
            first.Do("wait 2");
            second.Do("wait 2");
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
