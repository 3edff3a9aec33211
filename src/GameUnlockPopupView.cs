/*
 * Cross-promotes another game. Init takes the game id from the first init parameter, shows that
 * game's icon and logs the display. PlayNow switches to the game, while Later closes the popup and
 * records the refusal.
 */
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using I2.Loc;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;
using UnityEngine.UI;

public class GameUnlockPopupView : BasePopupScreen
{
  public Image _Icon;
  public int _GameId = 1;

  public override void Init(object[] initParams)
  {
    base.Init(initParams);
    this._GameId = (int) initParams[0];
    this._Icon.sprite = DynamicSpritesHolder._Instance.GetGameIcon(this._GameId);
    AnalyticsHelper.LogEvent("97_BS_CrosspromoPopup", "Ingame", "Show");
  }

  public void PlayNow()
  {
    AnalyticsHelper.LogEvent("97_BS_CrosspromoPopup", "Ingame", "Play_Now");
    GamePicker.SwitchGame(this._GameId);
  }

  public void Later()
  {
    AnalyticsHelper.LogEvent("97_BS_CrosspromoPopup", "Ingame", "Later");
    ScreenHolder.Instance.CloseLastPopup();
    // The count of Later clicks is saved right away, so it persists across sessions.
    ++GameModel.Instance._GameState._SuperLinesGameState._PromoLaterClicked;
    GameModel.Instance.Save();
  }
}
