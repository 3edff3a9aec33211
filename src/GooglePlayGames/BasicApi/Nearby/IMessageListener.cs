namespace GooglePlayGames.BasicApi.Nearby {
    /// <summary>
    ///     Defines methods that are used to notify changes in connections after a connection has
    ///     been made.
    /// </summary>
    public interface IMessageListener {
        /// <summary>
        ///     Method called back when a message is received.
        /// </summary>
        /// <param name="remoteEndpointId">The endpoint from which the message was received.</param>
        /// <param name="data">The payload data in the message.</param>
        /// <param name="isReliableMessage">
        ///     Indicates if the message was sent reliably.
        ///     True if the message was reliable; otherwise, false.
        /// </param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        ///     Method called back when a remote endpoint has disconnected from the local endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">The endpoint that disconnected.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
