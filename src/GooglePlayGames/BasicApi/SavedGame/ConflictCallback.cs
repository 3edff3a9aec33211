namespace GooglePlayGames.BasicApi.SavedGame {
    /// <summary>
    ///     The conflict callback used to resolve conflicts when opening snapshots. This method gets
    ///     called when the version of the file on Google's servers differs from the version on the
    ///     device when opening a snapshot or writing to one while offline. It is the responsibility
    ///     of the app to either return the version from Google's servers or to merge the data from
    ///     the unmerged version into the data from the original and return that. This can be an
    ///     arbitrary process, but will most likely involve comparing data and determining a correct
    ///     value from to two (or three) versions provided.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData,
        ISavedGameMetadata unmerged, byte[] unmergedData);
}
