/*
 * Values start at 1, so the zero default names no member.
 */
namespace GooglePlayGames.BasicApi {
    /// <summary>
    ///     Leaderboard collection.
    /// </summary>
    public enum LeaderboardCollection {
        Public = 1,
        Social = 2
    }
}
