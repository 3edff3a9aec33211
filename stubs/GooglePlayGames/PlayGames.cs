// Stand-in for Google Play Games plugin (GooglePlayGames.*): the platform activates, nobody is signed in; plus the
// plugin types that the plugin fragments kept in src refer to.
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;
        private readonly PlayGamesClientConfiguration configuration;

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// Only stored here; nothing in this stub logs, whereas the real plugin turns on its debug
        /// logging with it.
        /// </summary>
        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) instance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration);
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform(configuration);
        }

        /// <summary>Makes the platform the active one; no account is signed in.</summary>
        public static PlayGamesPlatform Activate()
        {
            // Only hands back Instance and assigns nothing, whereas the real plugin also sets
            // Social.Active to the platform.
            return Instance;
        }
    }

    /// <summary>A player's public profile.</summary>
    public class PlayGamesUserProfile
    {
        public PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
            userName = displayName;
            id = playerId;
            AvatarURL = avatarUrl;
        }

        public string userName { get; private set; }
        public string id { get; private set; }
        public string AvatarURL { get; private set; }
    }

    public interface TokenClient
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>The plugin's settings (none are used here).</summary>
    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();

        public class Builder
        {
            /// <summary>
            /// This builder has no options and always gives the default configuration, unlike the
            /// real plugin's builder, which takes settings such as saved games.
            /// </summary>
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }

    /// <summary>Status of a request (CommonTypesUtil.StatusIsSuccess: above zero is success).</summary>
    public enum ResponseStatus
    {
        Success = 1,
        SuccessWithStale = 2,
        LicenseCheckFailed = -1,
        InternalError = -2,
        NotAuthorized = -3,
        VersionUpdateRequired = -4,
        Timeout = -5
    }

    public enum CommonStatusCodes
    {
        SuccessCached = -1,
        Success = 0,
        ServiceMissing = 1,
        ServiceVersionUpdateRequired = 2,
        ServiceDisabled = 3,
        SignInRequired = 4,
        InvalidAccount = 5,
        ResolutionRequired = 6,
        NetworkError = 7,
        InternalError = 8,
        ServiceInvalid = 9,
        DeveloperError = 10,
        LicenseCheckFailed = 11,
        Error = 13,
        Interrupted = 14,
        Timeout = 15,
        Canceled = 16,
        ApiNotConnected = 17,
        AuthApiInvalidCredentials = 3000,
        AuthApiAccessForbidden = 3001,
        AuthApiClientError = 3002,
        AuthApiServerError = 3003,
        AuthTokenError = 3004,
        AuthUrlResolution = 3005
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch
    {
    }

    public class Invitation
    {
    }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails
    {
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata
    {
    }

    public interface IConflictResolver
    {
    }
}
