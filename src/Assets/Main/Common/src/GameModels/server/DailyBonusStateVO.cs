/*
 * Serializable configuration objects for ads, cross promotion, multiplayer and ad scheduling,
 * gathered under ServerConfingVO. Field initializers set the values an instance holds until
 * deserialized data or code replaces them. Fields without an initializer start at the type
 * default, such as false, zero or null.
 */
using System;

namespace Assets.Main.Common.src.GameModels.server
{
    [Serializable]
    public class AdsConfigVO
    {
        public float FullscreenAdsTimeout = 75;
        public float ExitAddTimeout = 20;

        /// <summary>
        /// Both lists start empty rather than null, so they can be iterated before any data is
        /// loaded.
        /// </summary>
        public System.Collections.Generic.List<Assets.Main.src.app.model.server.AdSettingVO> _InterestsPriority 
            = new System.Collections.Generic.List<Assets.Main.src.app.model.server.AdSettingVO>();

        public System.Collections.Generic.List<Assets.Main.src.app.model.server.AdSettingVO> _RewardedVideoPriority
            = new System.Collections.Generic.List<Assets.Main.src.app.model.server.AdSettingVO>();
    }

    [Serializable]
    public class CrossPromoConfigVO
    {
        public bool Enabled;
        public float EnabledSessionStart;
        public float EnabledSessionEnd;
        public float EnabledInGame;
        /// <summary>
        /// No initializer, so this stays null unless data supplies it.
        /// </summary>
        public int[] Types;
        public int MaxImpressionOnSession = 5;
        public int MaxImpressionTotal = 30;
        public int ShowFromSession = 10;
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        public string OverrideCrossPromoPackageName = String.Empty;
    }

    [Serializable]
    public class MultiplayerConfigVO
    {
        public bool EnableQuickGameMultiplayer;
        public bool EnableHostGameMultiplayer;
        public int RewardForGameWon = 5;
        public int PenaltyForGameLose = 2;
    }

    [Serializable]
    public class ServerAdsConfigVO
    {
        public int StartFromSession;
        public int DelayOnStart = 45;
        public int InterestialDelay = 105;
        public int InterestialExitDelay = 60;
        public int InterestialBackButonDelay = 60;
        public int InterestialAdmobShare = 50;
        public int InterestialStartupShare = 50;
        public int VideoUnityShare = 50;
        public int VideoAdColonyShare = 50;
    }

    [Serializable]
    public class ServerConfingVO
    {
        public int Version;
        public int AppVersionRequired;
        /// <summary>
        /// The nested config objects have no initializer, so each is null until deserialized data
        /// or code sets it.
        /// </summary>
        public CrossPromoConfigVO CrossPromoConfig;
        public AdsConfigVO AdsConfig;
        public MultiplayerConfigVO MultiplayerConfig;
        public bool ShowUpdateMessage;
        public string UpdateMessage;
        /// <summary>
        /// Defaults to 0.5 when the data does not set it.
        /// </summary>
        public float LinesDistribution = 0.5f;
    }
}
