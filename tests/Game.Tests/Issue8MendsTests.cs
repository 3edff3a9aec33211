using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    public class Issue8MendsTests
    {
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
            commands.AddRange(new[] {"click OptionsButton", "click ClearProgressButton", "click CloseButton"});
            commands.AddRange(WinTutorialLevel);
            commands.AddRange(new[] {"show", "quit"});

            string map = HostSession.Screen(HostSession.Run(HostSession.NewDataDir(), commands.ToArray()));

            Assert.Matches("Level-2 \\[tap\\][^\\n]*\\n\\s+Title \"2\"", map);
        }

        // The options popup over the chess board (shown outside the ScreenHolder there) closes.
        [Fact]
        public void OptionsOverTheChessBoardClose()
        {
            string output = HostSession.Run(HostSession.NewDataDir(), "click _PlayButton 2", "click _SinglePlayer",
                "click Level-1", "click OptionsButton", "show", "click CloseButton", "show", "quit");

            Assert.Contains("OptionsPopup(Clone)", HostSession.Screen(output, 0));
            Assert.Contains("ChessGame", HostSession.Screen(output, 1));
            Assert.DoesNotContain("OptionsPopup", HostSession.Screen(output, 1));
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
