/*
 * Checks two parts of server configuration handling. The first test starts the game once and reads
 * the configuration it saved into the prefs. The second round-trips text through ConfigServer's
 * Encode and ServerModel.Decrypt, then alters the answer's tail so that Decrypt refuses it.
 */
using Newtonsoft.Json.Linq;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ServerConfigTests
    {
        [Fact]
        public void StartFetchesTheServersNewerConfigAndKeepsIt()
        {
            string data = HostSession.NewDataDir();

            // A session that only quits is enough, because the configuration is expected to be
            // fetched and stored during start.
            HostSession.Run(data, "quit");

            var prefs = (JObject) HostSession.Prefs(data)["strings"];
            // The saved key is matched by its prefix rather than by a full name. The first match
            // decides the test, and the Assert.Fail below runs only when no key matches.
            foreach (var entry in prefs.Properties())
            {
                if (!entry.Name.StartsWith("CurrentServerConfig_"))
                    continue;
                var config = JObject.Parse((string) entry.Value);
                Assert.Equal(2, (int) config["Version"]);
                Assert.Equal(8, (int) config["MultiplayerConfig"]["RewardForGameWon"]);
                return;
            }

            Assert.Fail("no server config saved");
        }

        [Fact]
        public void AnAnswerWhoseChecksumDoesNotMatchIsRefused()
        {
            // The component is attached to a bare GameObject, so Decrypt can be called directly
            // without running any scene.
            var model = new GameObject("ServerModel").AddComponent<ServerModel>();
            string answer = ConfigServer.ConfigServer.Encode("{\"Version\":3}", string.Empty);
            Assert.Equal("{\"Version\":3}", model.Decrypt(answer, string.Empty));

            // The replacement always differs from the original: an answer ending in "ee" gets
            // "77", and any other answer gets "ee". For example, "...a3" becomes "...ee".
            string tampered = answer.Substring(0, answer.Length - 2) + (answer.EndsWith("ee") ? "77" : "ee");
            Assert.Equal("false", model.Decrypt(tampered, string.Empty));
        }
    }
}
