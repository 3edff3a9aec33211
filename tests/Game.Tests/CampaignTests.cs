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
            Assert.Matches("Level-1 \\[tap\\]\\n\\s+Title \"1\"", map);
            Assert.Matches("Level-2 \\[tap\\]\\n\\s+Locked \"locked\"", map);
            Assert.Matches("Mission2\\n\\s+Title \"Mission 2\"\\n\\s+Locked \"locked\"", map);

            string popup = HostSession.Screen(output, 1);
            Assert.Contains("_LevelNumber \"1\"", popup);
            Assert.Contains("_Dificulty \"Tutorial\"", popup);
            Assert.Contains("_Size \"3x3\"", popup);
            Assert.Contains("_Reward \"10\"", popup);
            Assert.Contains("_Win \"0/1\"", popup);
        }
    }
}
