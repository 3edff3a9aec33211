/*
 * ReadCacheOrNetwork has value 0, so it is the default.
 */
namespace GooglePlayGames.BasicApi {
    /// <summary>
    ///     Indicates whether to use the network.
    /// </summary>
    public enum DataSource {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
