/*
 * Two-way flag that marks a campaign as New or Old.
 */
namespace Assets.Main.TicTacToeGlow.src.app.screens.screen {
    public enum CampaignType {
        New,
        Old
    }
}
