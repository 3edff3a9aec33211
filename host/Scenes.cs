// The scene table: for each scene name the code loads, its root objects and their wiring, in the plain
// spec form of the stand-in engine (one [object] a line, its components below it, children indented).
using System.Collections.Generic;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Maps the scene names the game loads to spec strings. GameHost.Start installs Build as
    /// Engine.SceneBuilder, so the engine can build a scene from its name. In the specs, "name =
    /// value" lines set a member, "-&gt; Name" lines name a method, "inactive" and "tag=" follow
    /// the bracketed object name, and nesting follows the indentation.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Must stay a key of Table, because Start builds it through Build and an unknown name
        /// builds nothing.
        /// </summary>
        public const string FirstScene = "LoaderScene";

        // The roots that the code keeps with DontDestroyOnLoad, and the loader, which loads the game hub.
        private const string Loader = @"
[MainContext]
  Assets.Main.TicTacToeGlow.src.MainContext
  Assets.Main.TicTacToeGlow.src.app.model.GameModel
[ServerModel]
  Nordedor.Framework.UnityComponents.Goals.ServerModel
[Purchaser]
  Assets.External_Assets.Utils.Purchaser
  _NonConsumableProducts = [Shop/RemoveAds, Shop/UnlimitedUndo]
[AdsHelper]
  Assets.Main.src.app.components.AdsHelper
  _InterestPositionTimes = [70, 40, 60, 5, 60]
  _IdSettings = AdSettings
  _AdCascades.InterestCascade = [AdMobInterstitial]
  _AdCascades.RewardedVideoCasade = [AdMobRewardedVideo]
[InternetChecker]
  Nordedor.Framework.Utils.Helpers.InternetChecker
[EffectLayer]
  Assets.NordeDor.Unity.Framework.UI.EffectLayer
[DynamicSpritesHolder]
  Nordedor.Framework.UnityComponents.Goals.DynamicSpritesHolder
  _BoostSprites[6]
  _PlayerIcons[8]
  _Stars[2]
  _SideStars[2]
  _MainStars[3]
  _GameSymbols[3]
  _ButtonIcons[2]
  _MiscSprites[4]
  _GameIcons[5]
  _GameModIcons[4]
[IndependentPopupHandler]
  Assets.Main.Common.src.MonoBehaviours.IndependentPopupHandler
  _AchievmentNotificationPrefab = Prefabs/AchievementNotification
  _LeagueRoundEndedNotificationPrefab = Prefabs/LeagueRoundEndedNotification
  _DailyBonusButton = Prefabs/DailyBonusButton
[SoundModel]
  Nordedor.Framework.UnityComponents.Goals.SoundModel
[EnergySystem]
  Nordedor.Framework.UnityComponents.Goals.TicTacToeEnergySystem
[GoalSystem]
  Nordedor.Framework.UnityComponents.Goals.TicTacToeGoalSystem
[Loader]
  LoaderScene
";

        // A scene's canvas: the screen engine's context, the screen holder and the top bar.
        private const string Canvas = @"
[Canvas] tag=MainCanvas
  UnityEngine.Canvas
  CanvasScalerCustom
  Assets.Nordedor.Framework.UnityComponents.Screen.ScreenEngineBootstrap
  [ScreenHolder]
    Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder
    _CurrentScreenItem._Screen = null
  [TopBar]
    PlayerAndNavigationPanelScript
    Assets.Nordedor.Framework.UnityComponents.Screen.engine.ScreenChangeChecks
    _ScreenChangeListeners -> Callback
    _BackButton.onClick -> BackButtonClick
    _QuitButton.onClick -> QuitButtonClick
    [OptionsButton]
      UnityEngine.UI.Button
      onClick -> OptionsClick
    [PlayerButton]
      UnityEngine.UI.Button
      onClick -> PlayerInfoClick
    [_PlayerScreenPanel]
      Assets.Main.TicTacToeGlow.src.app.screens.popup.PlayerScreenPanelScript
      _AchievementPrefab = [Prefabs/Achievement, Prefabs/LeagueAchievement]
    [_LeagueInfo]
      UnityEngine.UI.Button
      Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.LeagueRankButtonScript
      _LeagueImage._MedalsSprites[6]
      _LeagueImage._BackgroundDynamicSetup[6]
      onClick -> LeagueClickClick
    [_OptionsPanel]
      Assets.Main.TicTacToeGlow.src.app.screens.popup.Options.OptionScript
      [NotifButton]
        UnityEngine.UI.Button
        ToggleButtonBezec
      [MusicButton]
        UnityEngine.UI.Button
        ToggleButtonBezec
      [SoundButton]
        UnityEngine.UI.Button
        ToggleButtonBezec
      [AdsButton]
        UnityEngine.UI.Button
        ToggleButtonBezec
[EventSystem]
  UnityEngine.EventSystems.EventSystem
";

        // The game hub: its screen is the current one when the scene starts.
        private const string SelectGame = Canvas;

        // The Tic Tac Toe game: InitScene opens its main menu; the network manager of the Bluetooth match.
        private const string TicTacToe = Canvas + @"
[InitScene]
  Assets.Main.TicTacToeGlow.src.app.InitScene
[RateUsMediator]
  Assets.Main.TicTacToeGlow.src.app.RateUsMediator
[ScheduledEventsCheck]
  ScheduledEventsCheck
  ShowDailyBonus = true
  ShowLeagueNotifications = true
  Assets.Nordedor.Framework.UnityComponents.Screen.engine.ScreenChangeChecks
  _ScreenChangeListeners -> Check
[BluetoothNetworkManager]
  Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer.TicTacToeBluetoothNetworkManager
";

        // The Glow Chess menu: GlowChessInitScene opens the chess main menu. The game picker (a dot per game, the current
        // one lit, arrows to the previous and next game) stands on the canvas, outside the game select popup, which
        // hides the picker's arrows while it shows and shows them again when it closes.
        private static readonly string GlowChess = Canvas.Replace("[EventSystem]", @"  [GamePicker]
    GamePicker
    _Forward = Forward
    _Back = Back
    _Selector = Selector
    _SelectorPointPrefab = Prefabs/GameSelectorPoint
    [Back]
      UnityEngine.UI.Button
      onClick -> PreviousGame
    [Selector]
    [Forward]
      UnityEngine.UI.Button
      onClick -> NextGame
[EventSystem]") + @"
[GlowChessInitScene]
  Assets.Main.GlowChess.src.ui.GlowChessInitScene
";

        // The Glow Chess game (ChessGameScene): the turn, the timer, the 2D board with its pieces (BoardManager deals
        // them from ChessPiecePoolScript), the captured pieces of each side, the rules tutorial of the first game and
        // the game-over dialog. The 3D board is not shown.
        private static readonly string GlowChessGame = Canvas.Replace("    _CurrentScreenItem._Screen = null\n", "    _CurrentScreenItem._Screen = null\n    _Active = false\n    _PreventEscapeClick = true\n") + @"
[MainCamera] tag=MainCamera
  UnityEngine.Camera
[ChessGame] tag=SceneRoot
  UnityEngine.RectTransform
  Assets.Main.GlowChess.src.ui.ChessGameScene
  EscapeEvent
  _OnEscape -> Back
  Assets.Main.GlowChess.src.game.BoardManager
  Assets.Main.GlowChess.src.ChessPiecePoolScript
  _BoardManager = ChessGame
  _ChessPiecePrefab2D = Prefabs/Chess/ChessPiece2D
  _2DPrefabs = [Prefabs/Chess/Pawn2D, Prefabs/Chess/Knight2D, Prefabs/Chess/Bishop2D, Prefabs/Chess/Rook2D, Prefabs/Chess/Queen2D, Prefabs/Chess/King2D]
  _Chessboard2D = Board
  _PlayerScoreBoard = PlayerScore
  _OponentScoreBoard = OponentScore
  _GameOverDialog = GameOverDialog
  _OnboardingTutorial = Tutorial
  [_TurnText]
    UnityEngine.UI.Text
  [_Timer]
    Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer.TimerScript
    [_TimerText]
      UnityEngine.UI.Text
  [_3DCam] inactive
    UnityEngine.Camera
  [_ChessBoard3D] inactive
    Assets.Main.GlowChess.src.ui.GlowChessBoard3D
  [Board]
    UnityEngine.RectTransform
    Assets.Main.GlowChess.src.ui.GlowChessBoard2D
    gridCellPrefab = Prefabs/Chess/GridCell2D
    gridCellContentParent = Cells
    gridCellsRectTransform = Cells
    _TopCanvas = Pieces
    [Cells]
      UnityEngine.RectTransform
      sizeDelta = (600, 600)
    [Pieces]
      UnityEngine.RectTransform
  [PlayerScore]
    Assets.Main.GlowChess.src.ui.GameScoreBoard
    _Sprites[6]
    [_PlusText] inactive
      UnityEngine.UI.Text
      text = +1
  [OponentScore]
    Assets.Main.GlowChess.src.ui.GameScoreBoard
    _Sprites[6]
    [_PlusText] inactive
      UnityEngine.UI.Text
      text = +1
  [Tutorial] inactive
    Assets.Main.GlowChess.src.ui.OnBoardingTurotialScript
    _TutorialBoard = TutorialBoard
    _FinishButtonText = _FinishButton/_FinishButtonText
    [_CaptionText]
      UnityEngine.UI.Text
    [_HintText]
      UnityEngine.UI.Text
    [TutorialBoard]
      UnityEngine.RectTransform
      Assets.Main.GlowChess.src.ui.GlowChessBoard2D
      gridCellPrefab = Prefabs/Chess/GridCell2D
      gridCellContentParent = Cells
      gridCellsRectTransform = Cells
      _TopCanvas = Pieces
      [Cells]
        UnityEngine.RectTransform
        sizeDelta = (300, 300)
      [Pieces]
        UnityEngine.RectTransform
    [_CaptureGraphic] inactive
      UnityEngine.UI.Image
    [_SummaryPanel] inactive
      UnityEngine.UI.Image
    [_PreviousButton] inactive
      UnityEngine.UI.Image
      UnityEngine.UI.Button
      onClick -> Previous
    [_NextButton] inactive
      UnityEngine.UI.Image
      UnityEngine.UI.Button
      onClick -> Next
    [_FinishButton]
      UnityEngine.UI.Image
      UnityEngine.UI.Button
      onClick -> Skip
      [_FinishButtonText]
        UnityEngine.UI.Text
  [GameOverDialog] inactive
    Assets.Main.GlowChess.src.ui.Popup.GameOverDialogScript
    _GameOverButtonScript = _ScoreButton
    [_TitleText]
      UnityEngine.UI.Text
      text = Game over
    [_ScoreButton]
      UnityEngine.UI.Button
      Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.GameOverButtonScript
      _MyButton = _ScoreButton
      _AdittionSign = _NewScorePanel/_AdittionSign
      _NewScoreText = _NewScorePanel/_NewScoreText
      _RankMoveText = _RankPanel/_RankMoveText
      _RankMoveArrow = _RankPanel/_RankMoveArrow
      onClick -> ScoreButtonClick
      [_LeagueImage]
        UnityEngine.UI.Image
        Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.LeagueImageScript
        _MedalsSprites[6]
        _BackgroundDynamicSetup[6]
      [_ScoreText]
        UnityEngine.UI.Text
      [_NewScorePanel] inactive
        [_AdittionSign]
          UnityEngine.UI.Text
        [_NewScoreText]
          UnityEngine.UI.Text
      [_RankPanel] inactive
        [_RankMoveText]
          UnityEngine.UI.Text
        [_RankMoveArrow]
          UnityEngine.UI.Image
    [_PlayAgainButton]
      UnityEngine.UI.Image
      UnityEngine.UI.Button
      onClick -> PlayAggainClick
    [_NextStageButton]
      UnityEngine.UI.Image
      UnityEngine.UI.Button
      onClick -> NextStageClick
    [_BackToMenuButton]
      UnityEngine.UI.Image
      UnityEngine.UI.Button
      onClick -> BackToMenuClick
    [_CloseButton]
      UnityEngine.UI.Image
      UnityEngine.UI.Button
      onClick -> CloseClick
";

        /// <summary>
        /// Keys are exact scene names. Table must stay below GlowChess and GlowChessGame: static
        /// readonly fields initialize in textual order, so moving Table above them would store null
        /// for those two scenes. Both of those specs come from Canvas through string.Replace, whose
        /// anchors must match the Canvas text exactly, since Replace leaves the text unchanged when
        /// its anchor is absent. GlowChess inserts the picker as a child of Canvas, two spaces in,
        /// just before [EventSystem]. GlowChessGame adds two ScreenHolder settings after the
        /// _Screen line.
        /// </summary>
        private static readonly Dictionary<string, string> Table = new Dictionary<string, string>
        {
            {FirstScene, Loader},
            {"SelectGameScene", SelectGame},
            {"MainScene", TicTacToe},
            {"GlowChess", GlowChess},
            {"GlowChessGameScene", GlowChessGame},
        };

        /// <summary>
        /// Returns false for a name missing from Table and builds nothing, so the caller can tell
        /// the scene is unknown. Otherwise it builds that scene's spec under the scene's name.
        /// </summary>
        public static bool Build(string scene)
        {
            string spec;
            if (!Table.TryGetValue(scene, out spec))
                return false;

            Engine.BuildFromSpec(scene, spec, true);
            // The hub's spec is the bare canvas with no screen set and no init object, so its
            // first screen is opened here. This runs after the build, which creates the
            // ScreenHolder the call goes through.
            if (scene == "SelectGameScene")
                ScreenHolder.Instance.ShowScreen(ScreenIds.GameHubScreen);
            // True means the spec was built and, for the hub, its screen was opened.
            return true;
        }
    }
}
