/*
 * Central registry of the app's screens and popups. Each public static field holds one ScreenItem
 * whose _ScreenId string names a screen or popup, and popups also set _IsPopup and
 * _HideScreensUnder. The menu views pass these items to ScreenHolder, so the item, not its field
 * name, selects what is shown. Nested classes group the ids for the chess game and for shared
 * popups, and GetCampaingScreen decides which campaign screen callers get.
 */
namespace Assets.NordeDor.Unity.Framework.Screen.engine
{
    /// <summary>
    /// Static readonly fixes each field to one ScreenItem for the whole app. The object
    /// initializers set that item's members, so those members are settable, and a change made
    /// through any field is seen by every caller that uses it.
    /// </summary>
    public static class ScreenIds
    {
        /// <summary>
        /// The line game's two screens. Its main menu and how-to views fade between these two.
        /// </summary>
        public static readonly ScreenItem SuperLinesMainMenuScreen = new ScreenItem { _ScreenId = "Screen/SuperLinesMainMenuScreen" };
        /// <summary>
        /// Reached from the line game's how-to button. Its Back shows a Basic interstitial before
        /// fading back to SuperLinesMainMenuScreen.
        /// </summary>
        public static readonly ScreenItem SuperLinesHowToScreen = new ScreenItem { _ScreenId = "Screen/SuperLinesHowToScreen" };
        
        /// <summary>
        /// Field names and id strings are independent. Renaming a field leaves its stored id
        /// unchanged, and several ids below are spelled differently from their field names.
        /// </summary>
        public static readonly ScreenItem MainMenuScreen = new ScreenItem { _ScreenId = "Screen/MainMenuScreen" };

        public static readonly ScreenItem CampaignScreen = new ScreenItem { _ScreenId = "Screen/CampaignScreen" };
        public static readonly ScreenItem NewCampaignScreen = new ScreenItem { _ScreenId = "Screen/NewCampaingScreen" };
        public static readonly ScreenItem SinglePlayerScreen = new ScreenItem { _ScreenId = "Screen/SinglePlayerScreen" };
        public static readonly ScreenItem CustomSinglePlayerScreen = new ScreenItem { _ScreenId = "Screen/CustomSinglePlayerScreen" };
        public static readonly ScreenItem CampaignGridScreen = new ScreenItem { _ScreenId = "Screen/CampaignGridScreen" };
        public static readonly ScreenItem CustomSingleplayerGridScreen = new ScreenItem { _ScreenId = "Screen/CustomSingleplayerGridScreen" };

        public static readonly ScreenItem MultiplayerScreen = new ScreenItem { _ScreenId = "Screen/MultiplayerScreen" };
        public static readonly ScreenItem PlayWithHumanScreen = new ScreenItem { _ScreenId = "Screen/PlayWithHumanScreen" };
        /// <summary>
        /// Carries the same id string as MultiplayerScreen, so these two fields name one screen.
        /// </summary>
        public static readonly ScreenItem MainMultiplayerSreen = new ScreenItem { _ScreenId = "Screen/MultiplayerScreen" };
        public static readonly ScreenItem HumanGridScreen = new ScreenItem { _ScreenId = "Screen/HumanGridScreen" };
        /// <summary>
        /// The line game's menu opens this screen once LeaderboardHelper reports a score, passing
        /// SuperLinesMainMenuScreen and true as further arguments.
        /// </summary>
        public static readonly ScreenItem LeaderboardScreen = new ScreenItem { _ScreenId = "Screen/LeaderboardScreen" };
        public static readonly ScreenItem CustomMultiplayerScreen = new ScreenItem { _ScreenId = "Screen/CustomMultiplayerScreen" };
        public static readonly ScreenItem CustomMultiplayerGridScreen = new ScreenItem { _ScreenId = "Screen/CustomMultiplayerGridScreen" };
        /// <summary>
        /// The line game's menu shows this screen instead of LeaderboardScreen while
        /// LeaderboardHelper reports no score.
        /// </summary>
        public static readonly ScreenItem PlaySomeGamesScreen = new ScreenItem { _ScreenId = "Screen/PlaySomeGamesScreen" };
        public static readonly ScreenItem MultiplayerLobyScreen = new ScreenItem { _ScreenId = "Screen/MultiplayerLobyScreen" };
        public static readonly ScreenItem BluetoothMultiplayerGridScreen = new ScreenItem { _ScreenId = "Screen/BluetoothMultiplayerGridScreen" };
        public static readonly ScreenItem BluetoothMultiplayerLobyScreen = new ScreenItem { _ScreenId = "Screen/BluetoothMultiplayerLobyScreen" };

        /// <summary>
        /// Opened from the line game's shop button, with SuperLinesMainMenuScreen passed as the
        /// second argument.
        /// </summary>
        public static readonly ScreenItem ShopScreen = new ScreenItem { _ScreenId = "Screen/ShopScreen" };

        public static readonly ScreenItem LevelsCampaignScreen = new ScreenItem { _ScreenId = "Screen/LevelsCampaignScreen" };
        public static readonly ScreenItem SagaCampaignScreen = new ScreenItem { _ScreenId = "Screen/SagaCampaignScreen" };
        public static readonly ScreenItem GameHubScreen = new ScreenItem { _ScreenId = "Screen/GameHubScreen" };    

        /// <summary>
        /// Every popup in this list sets _IsPopup to true. All of them also set _HideScreensUnder
        /// to true, except PlayerScreenPopup.
        /// </summary>
        public static readonly ScreenItem OptionsPopup = new ScreenItem { _ScreenId = "Popup/OptionsPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem CreditsPopup = new ScreenItem { _ScreenId = "Popup/CreditsPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem RateUsPopUp = new ScreenItem { _ScreenId = "Popup/RateUsPopUp", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem CouponPopup = new ScreenItem { _ScreenId = "Popup/CouponPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem ExitGamePopup = new ScreenItem { _ScreenId = "Popup/ExitGamePopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem NoInternetPopup = new ScreenItem { _ScreenId = "Popup/NoInternetPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem CrossPromoGamePopup = new ScreenItem { _ScreenId = "Popup/CrossPromoGamePopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem GameOverPopup = new ScreenItem { _ScreenId = "Popup/GameOverPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem UpdateVersionPopup = new ScreenItem { _ScreenId = "Popup/UpdateVersionPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem EnterNamePopup = new ScreenItem { _ScreenId = "Popup/EnterNamePopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem LeaguePromotionPopup = new ScreenItem { _ScreenId = "Popup/LeaguePromotionPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem WatchVideoPopup = new ScreenItem { _ScreenId = "Popup/WatchVideoPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem NativeAdPopup = new ScreenItem { _ScreenId = "Popup/NativeAddPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem ShopPopup = new ScreenItem { _ScreenId = "Popup/ShopPopup", _IsPopup = true, _HideScreensUnder = true };
        /// <summary>
        /// This is the only popup in the list with _HideScreensUnder set to false.
        /// </summary>
        public static readonly ScreenItem PlayerScreenPopup = new ScreenItem { _ScreenId = "Popup/PlayerScreenPopup", _IsPopup = true, _HideScreensUnder = false };
        public static readonly ScreenItem MultiplayerGameOverPopup = new ScreenItem { _ScreenId = "Popup/MultiplayerGameOverPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem LeaveGamePopup = new ScreenItem { _ScreenId = "Popup/LeaveGamePopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem BonusWheelPopup = new ScreenItem { _ScreenId = "Popup/BonusWheelPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem VideoWatchedPopup = new ScreenItem { _ScreenId = "Popup/VideoWatchedPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem CampaingGameOverPopup = new ScreenItem { _ScreenId = "Popup/CampaingGameOverPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem GameUnlockPopup = new ScreenItem { _ScreenId = "Popup/GameUnlockPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem ExitGamePopupPromo = new ScreenItem { _ScreenId = "Popup/ExitGamePopupPromo", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem RewardPopup = new ScreenItem { _ScreenId = "Popup/RrewardPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem BoostTutorialPopup = new ScreenItem { _ScreenId = "Popup/BoostTutorialPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem HelpTurotialPopup = new ScreenItem { _ScreenId = "Popup/HelpTurotialPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem ModeTutorialPopup = new ScreenItem { _ScreenId = "Popup/ModeTutorialPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem LowEnergyPopup = new ScreenItem { _ScreenId = "Popup/LowEnergyPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem BoostVideoShopPopup = new ScreenItem { _ScreenId = "Popup/BoostVideoShopPopup", _IsPopup = true, _HideScreensUnder = true };
        public static readonly ScreenItem DailyRewardPopup = new ScreenItem { _ScreenId = "Popup/DailyRewardPopup", _IsPopup = true, _HideScreensUnder = true };

        /// <summary>
        /// Its id is Screen/MainScreen, a different string from MainMenuScreen's
        /// Screen/MainMenuScreen.
        /// </summary>
        public static readonly ScreenItem BaseAppScreen = new ScreenItem { _ScreenId = "Screen/MainScreen" };

        public static readonly ScreenItem GenericPopup = new ScreenItem { _ScreenId = "Popup/GenericPopup", _IsPopup = true, _HideScreensUnder = true };

        /// <summary>
        /// Always returns SagaCampaignScreen. CampaignScreen and LevelsCampaignScreen are never
        /// returned here, so every caller of this method gets the saga screen.
        /// </summary>
        public static ScreenItem GetCampaingScreen()
        {    
             return SagaCampaignScreen;
        }
        /// <summary>
        /// Ids for the chess game, reached as ScreenIds.GlowChess plus the field name. None of
        /// these carry popup flags.
        /// </summary>
        public static class GlowChess
        {
            public static readonly ScreenItem ChessMainMenuScreen = new ScreenItem { _ScreenId = "Screen/ChessMainMenuScreen" };

            public static readonly ScreenItem ChessCampaignScreen = new ScreenItem { _ScreenId = "Screen/ChessCampaignScreen" };
            public static readonly ScreenItem CustomChessSingleplayerScreen = new ScreenItem { _ScreenId = "Screen/CustomChessSingleplayerScreen" };
        }
        public static class Common
        {
            /// <summary>
            /// Despite its Popup/ prefix, this item sets neither _IsPopup nor _HideScreensUnder, so
            /// both keep ScreenItem's default values.
            /// </summary>
            public static readonly ScreenItem GameSelectPopup = new ScreenItem { _ScreenId = "Popup/GameSelectPopup" };
        }
    }
}
