namespace GooglePlayGames.BasicApi {
    /// <summary>
    ///     The capture mode for a video being recorded.
    /// </summary>
    public enum VideoCaptureMode {
        /// Indicates that the video will be saved in a local file.
        File = 0,

        /// Indicates that the video will be streamed to another user.
        Stream = 1,

        /// Indicates that the type of video being recorded is unknown.
        Unknown = -1
    }
}
