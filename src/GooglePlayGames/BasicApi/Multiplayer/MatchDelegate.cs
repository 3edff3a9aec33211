namespace GooglePlayGames.BasicApi.Multiplayer {
    /// <summary>
    ///     The match delegate.
    ///     Used for the match found and player joined callbacks, this is a callback which takes a
    ///     TurnBasedMatch object.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
