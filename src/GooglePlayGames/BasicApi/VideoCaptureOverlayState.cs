/*
 * Overlay states are numbered 1 to 4, Unknown is -1, and the zero default names no member.
 */
namespace GooglePlayGames.BasicApi {
    /// <summary>
    ///     The state of the video capture overlay.
    /// </summary>
    public enum VideoCaptureOverlayState {
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4,
        Unknown = -1
    }
}
