namespace GooglePlayGames.BasicApi.Nearby {
    /// <summary>
    ///     The status of initializing Google Play games for Android. The Google Nearby Connections
    ///     plugin requires a more recent version of the Google Play games services library. If the
    ///     library on the device is out of date then it will not be possible to use the plugin
    /// </summary>
    public enum InitializationStatus {
        /// Google Play Games for Android has been successfully started up.
        Success,

        /// The version of the Google Play Games library is insufficient to run the plugin. The user
        /// needs to update to a more recent build of the Google Play Games app.
        VersionUpdateRequired,

        /// An error occurred while trying to initialize the Google Play game services Android API.
        InternalError
    }
}
