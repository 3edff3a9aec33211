/*
 * Explicit values 1 and 2, so the zero default names no member.
 */
namespace GooglePlayGames.BasicApi {
    /// <summary>
    ///     specification for the starting result of the score.
    /// </summary>
    public enum LeaderboardStart {
        TopScores = 1,
        PlayerCentered = 2
    }
}
