using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using Assets.Main.Common.src.MonoBehaviours;

/// <summary>
/// Runs optional timed checks when Check is called with the current screen item. Each check is
/// switched on by its own public bool. A check that passes schedules a delayed popup or
/// notification through TimeoutSingleton. The shared flags on IndependentPopupHandler, and the
/// cleared promo bool, keep the same event from firing again.
/// </summary>
public class ScheduledEventsCheck : MonoBehaviour
{
    public bool ShowDailyBonus;
    public bool ShowLeagueNotifications;
    public bool ShowBubblePromo;

    public void Check(ScreenItem item)
    {
        if (ShowDailyBonus)
        {
            // Daily bonus is checked first, then the league notification, then the promo; each
            // runs independently.
            DailyBonusChcek();
        }

        if (ShowLeagueNotifications)
        {
            LeagueInGameNotification();
        }

        if (ShowBubblePromo)
        {
            BubblePromoPopup(item);
        }
    }

    void BubblePromoPopup(ScreenItem item)
    {
        // Needs the feature enabled, the promo flag set and the main menu as the current screen.
        if (GameModel.Instance._GameState.Configuration.SuperlinesEnabled && GameModel.Instance._GameState._SuperLinesGameState._DisplayPromo 
                                                && item._ScreenId == ScreenIds.MainMenuScreen._ScreenId)
        {
            TimeoutSingleton.Add(2f, () =>
            {
                // Opens the unlock popup 2 seconds later, passing the game id as an int parameter.
                ScreenHolder.Instance.ShowScreen(ScreenIds.GameUnlockPopup, (int)GameIds.SuperLines);
            });
            // Switching this off makes the promo fire at most once for this component.
            ShowBubblePromo = false;
        }
    }

    void LeagueInGameNotification()
    {
        if (TimeManager.Instance.IsExpired("LeaderboardLeagueTimer")
            && !IndependentPopupHandler._Instance._LeagueNotificationTriggered)
        {
            Log.Debug("League Ended Notif");
            TimeoutSingleton.Add(3f, () =>
            {
                IndependentPopupHandler._Instance.TriggerLeagueEndedNotification();
            });
            // Set right away rather than inside the delayed action, so calls made during the
            // 3-second wait do not queue a second notification.
            IndependentPopupHandler._Instance._LeagueNotificationTriggered = true;
        }
    }

    void DailyBonusChcek()
    {
        // Needs the timer missing or expired, the button not shown, every configured boost
        // unlocked (unlocked count equal to the settings length) and a current screen other than
        // the shop.
        if (TimeManager.Instance.NotExistsOrExpired(GameConstants.DAILY_BONUS_TIMER_KEY)
            && !IndependentPopupHandler._Instance._DailyBonusButtonVisible
            && GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked.Count ==
            GameSettings._TicTacToeBoosts.Length
            && ScreenHolder.Instance._CurrentScreenItem._ScreenId != ScreenIds.ShopScreen._ScreenId)
        {
            TimeoutSingleton.Add(1f, () =>
            {
                IndependentPopupHandler._Instance.ShowDailyBonus();
            });
        }
    }
}
