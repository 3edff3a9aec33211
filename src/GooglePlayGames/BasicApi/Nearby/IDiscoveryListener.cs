namespace GooglePlayGames.BasicApi.Nearby {
    /// <summary>
    ///     A object that is notified of endpoints discovered or after a advertising client has connected.
    /// </summary>
    public interface IDiscoveryListener {
        /// <summary>
        ///     Method called back when a remote endpoint is found.
        /// </summary>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        ///     Method called back when a remote endpoint is lost.
        /// </summary>
        void OnEndpointLost(string lostEndpointId);
    }
}
