/*
 * Confirms leaving a multiplayer game and counts down to leaving automatically. Enabling the popup
 * sets a deadline, each frame refreshes the countdown text, and when time runs out Leave runs as
 * if it had been pressed. Cancel only closes the popup.
 */
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
  public class LeaveGamePopupView : BasePopupScreen
  {
    public Button _LeaveButton;
    public Button _CancelButton;
    public Text _DisconnectText;
    public int _DisconnectDelay;
    private DateTime m_time;

    protected void Start()
    {
      this._CancelButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.Back));
      this._LeaveButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.Leave));
    }

    private void OnEnable()
    {
      // The deadline is recomputed on every enable, so reopening the popup restarts the countdown
      // from _DisconnectDelay seconds.
      this.m_time = DateTime.UtcNow.AddSeconds((double) this._DisconnectDelay);
    }

    public void Leave()
    {
      // Leave shows an interstitial, closes the popup and fades to the multiplayer screen.
      AdsHelper.Instance.Interstitial.Show(Assets.Ads.Models.Enums.InterestPosition.Basic);
      ScreenHolder.Instance.CloseLastPopup();
      ScreenHolder.Instance.FadeScreen(ScreenIds.MultiplayerScreen);
    }

    public override void Back()
    {
      ScreenHolder.Instance.CloseLastPopup();
    }

    protected void Update()
    {
      TimeSpan timeSpan = this.m_time - DateTime.UtcNow;
      // This uses the seconds component of the remaining time. With a 10-second delay, the first
      // frame shows "00:09", and Leave is called once the value reaches 0.
      if (timeSpan.Seconds <= 0)
        this.Leave();
      else
        this._DisconnectText.text = string.Format("{0} ... 00:{1:00}", ScriptLocalization.Get("Disconnecting in"), timeSpan.Seconds);
    }
  }
}
