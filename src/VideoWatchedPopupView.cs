/*
 * Reward popup shown after a watched video: Init reads the BoostBonus passed in and shows its
 * amount and the matching boost sprite. Closing removes every popup, and the buy-more action logs
 * the remaining-video count and moves on to the shop screen.
 */
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine.UI;

public class VideoWatchedPopupView : BasePopupScreen
{
    public Image _BoostWon;
    public Text _NumberText;

    public override void Init(object[] initParams)
    {
        base.Init(initParams);

        // The first parameter has to be a BoostBonus; any other type fails the cast.
        var bonus = (BoostBonus)initParams[0];
        // A value of 3 is shown as "+ 3 x".
        _NumberText.text = string.Format("+ {0} x", bonus.Value);
        _BoostWon.sprite = DynamicSpritesHolder._Instance.GetBoostSprite(bonus._BoostBoostType,true);
    }

    public void CloseClick()
    {
        ScreenHolder.Instance.CloseAllPopups();
    }

    public void BuyMoreClick()
    {
        AnalyticsHelper.LogEvent("99_RewardedVideo", "Shop button click Watched", " videos reaminig_" + GameModel.Instance._GameState._TicTacToeGameState._BoostVideosRemaining);
        // All popups are closed before fading to the shop, so none stay above it.
        ScreenHolder.Instance.CloseAllPopups();
        ScreenHolder.Instance.FadeScreen(ScreenIds.ShopScreen);
    }
}
