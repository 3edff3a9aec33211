/*
 * Announces a leaderboard league change. Init reads the league and the move from the first two
 * init parameters, then sets the league image and a localized caption. The Done button only closes
 * the popup.
 */
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using I2.Loc;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
  public class LeaguePromotionPopupView : BasePopupScreen
  {
    public LeagueImageScript _LeagueImage;
    public Text _LeagueCaption;
    public Button _DoneButton;

    public override void Init(object[] initParams)
    {
      LeaderboardLeague league = (LeaderboardLeague) initParams[0];
      LeaderboardMove move = (LeaderboardMove) initParams[1];
      this._LeagueCaption.text = this.GetCaption(move);
      this._LeagueImage.SetLeague(league);
    }

    /// <summary>
    /// Up and Down each build a two-line caption whose second line is indented by two spaces and
    /// ends with a period. Any other move shows the "stay" text alone.
    /// </summary>
    private string GetCaption(LeaderboardMove move)
    {
      switch (move)
      {
        case LeaderboardMove.Up:
          return string.Format("{0}\n  {1}.", ScriptLocalization.Get("Congratulations"), ScriptLocalization.Get("promoted"));
        case LeaderboardMove.Down:
          return string.Format("{0}\n  {1}.", ScriptLocalization.Get("Unfortunatelly"), ScriptLocalization.Get("demoted"));
        default:
          return ScriptLocalization.Get("stay");
      }
    }

    protected override void Awake()
    {
      base.Awake();
      this._DoneButton.onClick.AddListener(new UnityAction(this.DoneButtonClick));
    }

    private void DoneButtonClick()
    {
      ScreenHolder.Instance.CloseLastPopup();
    }
  }
}
