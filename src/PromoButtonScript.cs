/*
 * Cross-promotion button that starts at zero scale, is configured with a target game id, icon and
 * glow settings, and pops in through Display. On click, if the id matches a known game, it saves
 * that game as current, clears the screen state, dispatches GAME_CHANGE_CLICK and loads that
 * game's scene. It then dispatches PROMO_CLICK and destroys itself.
 */
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using strange.extensions.signal.impl;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PromoButtonScript : MonoBehaviour
{
    public int _GameId;
    public Image _Icon;
    public Text _Text;
    public DynamicMaterial _GlowMaterial;

    public Signal PROMO_CLICK = new Signal();
    public Signal GAME_CHANGE_CLICK = new Signal();

    void Start()
    {
        // The button starts invisible at scale zero until Display animates it in.
        transform.localScale = Vector3.zero;
    }

    public void SetPromo(int gameId, Sprite icon, float glowhue = 0, float glowBrigtness = 0)
    {
        _GameId = gameId;
        _Icon.sprite = icon;

        _GlowMaterial.SetHue(glowhue);
        _GlowMaterial.SetBrightness(glowBrigtness);
    }

    public void Display()
    {
        AnalyticsHelper.LogEvent("97_BS_CrosspromoPopup", "Ingame_button", "Show");
        transform.DOAnimateShow(0.6f);
    }

    public void Click()
    {
        // An unknown id skips the switch, but the button still dispatches PROMO_CLICK and destroys
        // itself.
        var game = GameSettings._AvaliableGames.FirstOrDefault(x => x._Id == _GameId);


        if (game != null)
        {
            // The new current game id is saved before its scene is loaded.
            GameModel.Instance._GameState._CurrentGameId = game._Id;
            GameModel.Instance.Save();
            AnalyticsHelper.LogEvent("Game", "SwitchGame", game._Name);
            AnalyticsHelper.LogEvent("97_BS_CrosspromoPopup", "Ingame_button", "Click");
            ScreenHolder._CurrentScreen = null;
            GAME_CHANGE_CLICK.Dispatch();
            SceneManager.LoadScene(game._Scene);
            ScreenHolder.Instance.CloseAllPopups();
            ScreenHolder.Instance._Active = true;
        }

        PROMO_CLICK.Dispatch();
        Destroy(gameObject);
    }

    
}
