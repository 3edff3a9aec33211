/*
 * Kinds of achievement progress: wins, win streaks, score, unlocks and league progress.
 */
namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments {
    public enum Category {
        SinglePlayerWins,

        MultiplayerWins,

        WinStreak,

        Score,

        Unlock,

        LeagueProgress
    }
}
