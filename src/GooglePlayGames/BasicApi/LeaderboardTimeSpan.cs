/*
 * Explicit values 1 to 3, so the zero default names no member.
 */
namespace GooglePlayGames.BasicApi {
    /// <summary>
    ///     Leaderboard time span
    /// </summary>
    public enum LeaderboardTimeSpan {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}
