/*
 * Holds the fixed catalogue of ScreenItem descriptors that the screen engine works with: one
 * shared static instance per screen or popup, plus nested groups for chess, lines and common
 * entries. Each entry sets only an id string and, for popups, the popup flags; _Screen is never
 * set here. Entries that set no flags keep the ScreenItem defaults, so they are not popups and
 * have _HideScreensUnder true. The fields are readonly references to mutable class instances, so
 * code that writes to an entry's fields changes that entry for every user of it.
 */
namespace Assets.Main.Common.src.Screen.engine
{
    /// <summary>
    /// All fields are initialised together the first time the class is used. Every caller therefore
    /// gets the same ScreenItem objects, and two uses of one field compare equal by reference.
    /// </summary>
    public static class ScreenIds
    {
        /// <summary>
        /// Returns SagaCampaignScreen, not CampaignScreen or LevelsCampaignScreen, so callers that
        /// get the campaign screen through this method land on the saga entry. Changing the
        /// returned field changes that for all of them.
        /// </summary>
        public static ScreenItem GetCampaingScreen()
        {
            return SagaCampaignScreen;
        }
        /// <summary>
        /// Plain screens set only _ScreenId. _IsPopup stays false and _HideScreensUnder stays true
        /// from the ScreenItem field defaults.
        /// </summary>
        public static readonly ScreenItem MainMenuScreen = new ScreenItem
        {
            _ScreenId = "Screen/MainMenuScreen"
        };

        public static readonly ScreenItem CampaignScreen = new ScreenItem
        {
            _ScreenId = "Screen/CampaignScreen"
        };

		public static readonly ScreenItem NewCampaignScreen = new ScreenItem
		{
			_ScreenId = "Screen/NewCampaingScreen"
		};

        public static readonly ScreenItem SinglePlayerScreen = new ScreenItem
		{
			_ScreenId = "Screen/SinglePlayerScreen"
		};

        public static readonly ScreenItem CustomSinglePlayerScreen = new ScreenItem
        {
            _ScreenId = "Screen/CustomSinglePlayerScreen"
        };

        public static readonly ScreenItem CampaignGridScreen = new ScreenItem
        {
            _ScreenId = "Screen/CampaignGridScreen"
        };

        public static readonly ScreenItem CustomSingleplayerGridScreen = new ScreenItem
        {
            _ScreenId = "Screen/CustomSingleplayerGridScreen"
        };

        public static readonly ScreenItem MultiplayerScreen = new ScreenItem
        {
            _ScreenId = "Screen/MultiplayerScreen"
        };

        public static readonly ScreenItem PlayWithHumanScreen = new ScreenItem
        {
            _ScreenId = "Screen/PlayWithHumanScreen"
        };

        /// <summary>
        /// Has the same id string as MultiplayerScreen but is a separate object. A lookup by id
        /// treats the two as one screen, while a reference comparison tells them apart.
        /// </summary>
        public static readonly ScreenItem MainMultiplayerSreen = new ScreenItem
        {
            _ScreenId = "Screen/MultiplayerScreen"
        };

        public static readonly ScreenItem HumanGridScreen = new ScreenItem
        {
            _ScreenId = "Screen/HumanGridScreen"
        };

        public static readonly ScreenItem LeaderboardScreen = new ScreenItem
        {
            _ScreenId = "Screen/LeaderboardScreen"
        };

        public static readonly ScreenItem CustomMultiplayerScreen = new ScreenItem
        {
            _ScreenId = "Screen/CustomMultiplayerScreen"
        };

        public static readonly ScreenItem CustomMultiplayerGridScreen = new ScreenItem
        {
            _ScreenId = "Screen/CustomMultiplayerGridScreen"
        };

        public static readonly ScreenItem PlaySomeGamesScreen = new ScreenItem
        {
            _ScreenId = "Screen/PlaySomeGamesScreen"
        };

        public static readonly ScreenItem MultiplayerLobyScreen = new ScreenItem
        {
            _ScreenId = "Screen/MultiplayerLobyScreen"
        };

        public static readonly ScreenItem BluetoothMultiplayerGridScreen = new ScreenItem
        {
            _ScreenId = "Screen/BluetoothMultiplayerGridScreen"
        };

        public static readonly ScreenItem BluetoothMultiplayerLobyScreen = new ScreenItem
        {
            _ScreenId = "Screen/BluetoothMultiplayerLobyScreen"
        };

        public static readonly ScreenItem ShopScreen = new ScreenItem
        {
            _ScreenId = "Screen/ShopScreen"
        };

        /// <summary>
        /// LevelsCampaignScreen and SagaCampaignScreen are entries separate from CampaignScreen,
        /// each with its own id. Of the three, only SagaCampaignScreen is returned by
        /// GetCampaingScreen.
        /// </summary>
        public static readonly ScreenItem LevelsCampaignScreen = new ScreenItem
        {
            _ScreenId = "Screen/LevelsCampaignScreen"
        };

		public static readonly ScreenItem SagaCampaignScreen = new ScreenItem
		{
			_ScreenId = "Screen/SagaCampaignScreen"
		};

        /// <summary>
        /// Popup entries set _IsPopup and state _HideScreensUnder explicitly. Most set it to true,
        /// which equals the default, so the explicit value only matters where it differs.
        /// </summary>
        public static readonly ScreenItem OptionsPopup = new ScreenItem
        {
            _ScreenId = "Popup/OptionsPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem CreditsPopup = new ScreenItem
        {
            _ScreenId = "Popup/CreditsPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem RateUsPopUp = new ScreenItem
        {
            _ScreenId = "Popup/RateUsPopUp",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem CouponPopup = new ScreenItem
        {
            _ScreenId = "Popup/CouponPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem ExitGamePopup = new ScreenItem
        {
            _ScreenId = "Popup/ExitGamePopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem NoInternetPopup = new ScreenItem
        {
            _ScreenId = "Popup/NoInternetPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem CrossPromoGamePopup = new ScreenItem
        {
            _ScreenId = "Popup/CrossPromoGamePopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        /// <summary>
        /// GameOverPopup, MultiplayerGameOverPopup and CampaingGameOverPopup are separate entries
        /// with separate ids but identical flags.
        /// </summary>
        public static readonly ScreenItem GameOverPopup = new ScreenItem
        {
            _ScreenId = "Popup/GameOverPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };
        public static readonly ScreenItem UpdateVersionPopup = new ScreenItem
        {
            _ScreenId = "Popup/UpdateVersionPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };
        public static readonly ScreenItem EnterNamePopup = new ScreenItem
        {
            _ScreenId = "Popup/EnterNamePopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };
        public static readonly ScreenItem LeaguePromotionPopup = new ScreenItem
        {
            _ScreenId = "Popup/LeaguePromotionPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem WatchVideoPopup = new ScreenItem
        {
            _ScreenId = "Popup/WatchVideoPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem NativeAdPopup = new ScreenItem
        {
            _ScreenId = "Popup/NativeAddPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem ShopPopup = new ScreenItem
        {
            _ScreenId = "Popup/ShopPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        /// <summary>
        /// The one entry in this class that sets _HideScreensUnder to false; every other entry has
        /// it true, either explicitly or by default.
        /// </summary>
        public static readonly ScreenItem PlayerScreenPopup = new ScreenItem
        {
            _ScreenId = "Popup/PlayerScreenPopup",
            _IsPopup = true,
            _HideScreensUnder = false
        };

        public static readonly ScreenItem MultiplayerGameOverPopup = new ScreenItem
        {
            _ScreenId = "Popup/MultiplayerGameOverPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem LeaveGamePopup = new ScreenItem
        {
            _ScreenId = "Popup/LeaveGamePopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem BonusWheelPopup = new ScreenItem
        {
            _ScreenId = "Popup/BonusWheelPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem VideoWatchedPopup = new ScreenItem
        {
            _ScreenId = "Popup/VideoWatchedPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem CampaingGameOverPopup = new ScreenItem
        {
            _ScreenId = "Popup/CampaingGameOverPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem GameUnlockPopup = new ScreenItem
        {
            _ScreenId = "Popup/GameUnlockPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem ExitGamePopupPromo = new ScreenItem
        {
            _ScreenId = "Popup/ExitGamePopupPromo",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem RewardPopup = new ScreenItem
        {
            _ScreenId = "Popup/RrewardPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem BoostTutorialPopup = new ScreenItem
        {
            _ScreenId = "Popup/BoostTutorialPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem HelpTurotialPopup = new ScreenItem
        {
            _ScreenId = "Popup/HelpTurotialPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem ModeTutorialPopup = new ScreenItem
        {
            _ScreenId = "Popup/ModeTutorialPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem GenericPopup = new ScreenItem
        {
            _ScreenId = "Popup/GenericPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

        public static readonly ScreenItem LowEnergyPopup = new ScreenItem
        {
            _ScreenId = "Popup/LowEnergyPopup",
            _IsPopup = true,
            _HideScreensUnder = true
        };

		public static readonly ScreenItem BoostVideoShopPopup = new ScreenItem
		{
			_ScreenId = "Popup/BoostVideoShopPopup",
			_IsPopup = true,
			_HideScreensUnder = true
		};

		
		#region GLOW CHESS
		/// <summary>
		/// Nested group for the chess screens, reached as ScreenIds.GlowChess plus the field name.
		/// All three are plain screens with default flags.
		/// </summary>
		public static class GlowChess
		{
			public static readonly ScreenItem ChessMainMenuScreen = new ScreenItem
			{
				_ScreenId = "Screen/ChessMainMenuScreen"
			};

			public static readonly ScreenItem ChessCampaignScreen = new ScreenItem
			{
				_ScreenId = "Screen/ChessCampaignScreen"
			};

			public static readonly ScreenItem CustomChessSingleplayerScreen = new ScreenItem
			{
				_ScreenId = "Screen/CustomChessSingleplayerScreen"
			};
		}

		#endregion

		#region SUPER LINES
		/// <summary>
		/// Nested group for the lines screens, also plain screens with default flags.
		/// </summary>
		public static class SuperLines
		{
			public static readonly ScreenItem SuperLinesMainMenuScreen = new ScreenItem
			{
				_ScreenId = "Screen/SuperLinesMainMenuScreen"
			};

			public static readonly ScreenItem SuperLinesHowToScreen = new ScreenItem
			{
				_ScreenId = "Screen/SuperLinesHowToScreen"
			};
		}
		#endregion

		#region COMMON
		public static class Common
		{
			/// <summary>
			/// Its id begins with Popup/ but it sets no flags. Unlike the top-level popups, it
			/// keeps _IsPopup false and _HideScreensUnder true.
			/// </summary>
			public static readonly ScreenItem GameSelectPopup = new ScreenItem 
			{ 
				_ScreenId = "Popup/GameSelectPopup"
			};
		}
		#endregion
	}
}
