/*
 * SD is 0 and so the default, FullHD is 3, and Unknown is -1, below every other value.
 */
namespace GooglePlayGames.BasicApi {
    /// <summary>
    ///     The quality level of a video. This is a measure of both the resolution and frame rate. Also
    ///     known as video width and video height.
    /// </summary>
    public enum VideoQualityLevel {
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
        Unknown = -1
    }
}
