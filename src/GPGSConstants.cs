/// <summary>
/// Holds Google Play Games Services ids as compile-time string constants: five achievements, one
/// leaderboard and the app package name.
/// </summary>
public static class GPGSConstants
{
    public const string achievement_achievement_5 = "ACHIEVEMENT_5_ID";
    public const string achievement_achievement_1 = "ACHIEVEMENT_1_ID";
    public const string leaderboard_six_tetris_leaderboard = "LEADERBOARD_ID";
    public const string package_name = "com.example.app";
    public const string achievement_achievement_2 = "ACHIEVEMENT_2_ID";
    public const string achievement_achievement_3 = "ACHIEVEMENT_3_ID";
    public const string achievement_achievement_4 = "ACHIEVEMENT_4_ID";
}
