namespace GooglePlayGames.BasicApi.SavedGame {
    /// <summary>
    ///     Available choices when resolving a conflict.
    /// 
    /// </summary>
    public enum ConflictResolutionStrategy {
        /// 
        ///     Use the snapshot that has the longest playtime.
        /// 
        UseLongestPlaytime = 0,

        /// 
        ///     Use the original snapshot.
        /// 
        UseOriginal = 1,

        /// 
        ///     Use the unmerged (new) snapshot.
        /// 
        UseUnmerged = 2,

        /// 
        ///     Delegate merging of snaphots to the user of the SavedGameClient.
        /// 
        /// <remarks>
        ///     If this value is set, the user must provide details on how to handle merge conflicts in
        ///     the ResolveConflict
        ///     method of IConflictResolver. It is assumed that Internet-connectivity is required in
        ///     order to resolve the
        ///     conflict (even when running in offline-mode).
        /// </remarks>
        UseManual = 3,

        /// 
        ///     If in offline mode, return the last known good version. Otherwise, delegate to the
        ///     callback on reconnection.
        /// 
        UseLastKnownGood = 4,

        /// 
        ///     Use the snapshot that was most recently saved.
        /// 
        /// <remarks>
        ///     To determine the time a snapshot was saved, the "modifiedTime" is used.
        /// </remarks>
        UseMostRecentlySaved = 5
    }
}
