/*
 * The two tabs of the shop screen: Shop and DailyBonus.
 */
namespace Assets.Main.TicTacToeGlow.src.app.screens.screen {
    public enum ShopTab {
        Shop,

        DailyBonus
    }
}
