using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
    /// <summary>
    ///     An invitation received callback.
    ///     Callback issued when an invitation is received. "invitation" gives the information about the
    ///     invitation. "shouldAutoAccept" tells you whether your game should immediately accept this
    ///     invitation and join the corresponding game.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
