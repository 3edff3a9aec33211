// The scene table: for each scene name the code loads, its root objects and their wiring, in the plain
// spec form of the stand-in engine (one [object] a line, its components below it, children indented).
using System.Collections.Generic;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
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

        // The Tic Tac Toe game: InitScene opens its main menu.
        private const string TicTacToe = Canvas + @"
[InitScene]
  Assets.Main.TicTacToeGlow.src.app.InitScene
[RateUsMediator]
  Assets.Main.TicTacToeGlow.src.app.RateUsMediator
";

        private static readonly Dictionary<string, string> Table = new Dictionary<string, string>
        {
            {FirstScene, Loader},
            {"SelectGameScene", SelectGame},
            {"MainScene", TicTacToe},
        };

        public static bool Build(string scene)
        {
            string spec;
            if (!Table.TryGetValue(scene, out spec))
                return false;

            Engine.BuildFromSpec(scene, spec, true);
            if (scene == "SelectGameScene")
                ScreenHolder.Instance.ShowScreen(ScreenIds.GameHubScreen);
            return true;
        }
    }
}
