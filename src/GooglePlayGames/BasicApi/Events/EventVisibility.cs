namespace GooglePlayGames.BasicApi.Events {
    /// <summary>
    ///     The visibility of an event.
    /// </summary>
    public enum EventVisibility {
        /// The event should be hidden.
        Hidden = 1,

        /// The event should be displayed.
        Revealed = 2
    }
}
