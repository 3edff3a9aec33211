/*
 * Contract for a component that holds one Achievement, set through SetAchievement and read back
 * through _Achievement.
 */
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Statistics {
    public interface IMonoAchievment {
        Achievement _Achievement { get; }

        void SetAchievement(Achievement achievment);
    }
}
