/*
 * Runs the daily bonus mini-game. Init uses the day gap and a TimeManager timer to show either the
 * trigger button or the locked overlay. Triggering peeks each chest in turn to show its reward,
 * then shuffles them. Once the shuffle ends, the first chest tapped grants its boost and saves. It
 * then plays a reward animation, restarts the cooldown timer and schedules a notification.
 * m_bonusAvaliable gates picking within one run, while the public _BonusAvaliable tells the shop
 * screen whether a bonus is on offer. Update keeps the countdown text and fill bar in step with
 * the timer.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NotificationsAndroid;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.UI;
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.Core.Serialization;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.Common.src.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.ShopScreen
{
  public class DailyBonusPanelScript : MonoBehaviour
  {
    /// <summary>
    /// Base step of the reveal: the coroutine waits this long once, then three times this long
    /// after each chest's peek.
    /// </summary>
    private float m_peekAnimationTime = 0.5f;
    public ShuffleItemScript[] _BonusItems;
    /// <summary>
    /// Paired with _BonusItems by index; the loops here and in OnDisable index it by
    /// _BonusItems.Length, so it needs at least that many entries.
    /// </summary>
    public BoostBonus[] _DailyRewards;
    public ShufflePanel _ShufflePanel;
    public GameObject _LockedDailyBonus;
    public Button _TriggerDailyBonusButton;
    public Text _DailyBonusTimer;
    public Image _DailyBonusProgressImmage;
    public bool _Active;
    public bool _BonusAvaliable;
    /// <summary>
    /// Private pick gate, true only between the end of the shuffle and the first pick.
    /// </summary>
    private bool m_bonusAvaliable;

    public void TrigerDailyBonus()
    {
      AnalyticsHelper.LogEvent("99_DailyBonus", "Daily Bonus Shuffle Click", string.Empty);
      // Hiding the button keeps the reveal from being started twice at once.
      this._TriggerDailyBonusButton.gameObject.Deactivate();
      this.StartCoroutine(this.DailyBonusCourutine());
    }

    public IEnumerator DailyBonusCourutine()
    {
      this.m_bonusAvaliable = false;
      yield return new WaitForSeconds(this.m_peekAnimationTime);
      // With the 0.5 s step and three chests, this is 0.5 + 3 × 1.5 = 5 s before the shuffle
      // starts.
      for (int i = 0; i < this._BonusItems.Length; ++i)
      {
        this._BonusItems[i].SetBonus(this._DailyRewards[i]);
        this._BonusItems[i].Peek(this.m_peekAnimationTime);
        yield return new WaitForSeconds(this.m_peekAnimationTime * 3f);
      }
      // Picking is enabled and all chests start glowing only when the shuffle reports it has
      // finished.
      this._ShufflePanel.Shuffle((System.Action) (() =>
      {
        this.m_bonusAvaliable = true;
        ((IEnumerable<ShuffleItemScript>) this._BonusItems).ToList<ShuffleItemScript>().ForEach((System.Action<ShuffleItemScript>) (x => x.SetFlicker(true)));
      }));
    }

    public void BonusSelected(ShuffleItemScript item)
    {
      // Ignores taps during the reveal or shuffle and after a chest has been picked, so one run
      // grants one reward.
      if (!this.m_bonusAvaliable)
        return;
      this.m_bonusAvaliable = false;
      item.Show();
      // The streak is raised here; Init only ever resets it.
      GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked = GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked + 1;
      GameModel.Instance._GameState._DailyBonusState._LastPickup = new SerializableDateTime(DateTime.UtcNow);
      GameModel.Instance._GameState._TicTacToeGameState._Boosts[item._Reward._BoostBoostType] += item._Reward.Value;
      GameModel.Instance.Save();
      AnalyticsHelper.LogEvent("99_DailyBonus", "Daily Bonus Pickup Click", item._Reward._BoostBoostType.ToString());
      // Kept so the last callbacks can put the reward panel back after it is moved and scaled up.
      Vector3 position = item._RewardPanel.transform.localPosition;
      Vector3 scale = item._RewardPanel.transform.localScale;
      // Timeline: 2 s move down, centre and grow to 3×, then particles, timer and notification, a
      // 2 s pause, reset of the chest, and finally the lock.
      DOTween.Sequence().Append(item._RewardPanel.transform.DOLocalMoveY(-150f, 2f, false)).Join(item._RewardPanel.transform.DOMoveX(0.0f, 2f, false)).Join(item._RewardPanel.transform.DOScale(new Vector3(3f, 3f, 3f), 2f)).AppendCallback((TweenCallback) (() =>
      {
        ParticleSystem p = EffectLayer.Instance.StarsParticleEffect();
        p.GetComponent<Renderer>().sortingOrder = 25;
        p.transform.position = item._RewardImage.transform.position;
        p.transform.localScale = new Vector3(2.4f, 2.4f, 2.4f);
        p.Emit(35);
        // Restarts the cooldown that Init and Update read under this key.
        TimeManager.Instance.CreateTimer(GameConstants.DAILY_BONUS_TIMER_KEY, GameConstants.DAILY_BONUS_TIMER_VALUE);
        LocalNotification.SendNotification(1557, (long) GameConstants.DAILY_BONUS_TIMER_VALUE, ScriptLocalization.Notifications.Notifications_DailyBonus_Caption, ScriptLocalization.Notifications.Notifications_DailyBonus_Desc, Color.white, GameConstants.NOTIFICATION_PARAM_DAILY_BONUS, false, true, true, string.Empty);
      })).AppendInterval(2f).AppendCallback((TweenCallback) (() =>
      {
        item._RewardPanel.transform.localPosition = position;
        item._RewardPanel.transform.localScale = scale;
        item.Refresh();
      })).AppendCallback((TweenCallback) (() =>
      {
        this._LockedDailyBonus.gameObject.Activate();
        ((IEnumerable<ShuffleItemScript>) this._BonusItems).ToList<ShuffleItemScript>().ForEach((System.Action<ShuffleItemScript>) (x => x.SetFlicker(false)));
        this._BonusAvaliable = false;
      })).Play<Sequence>();
    }

    private void Update()
    {
      TimerInfoVO timerInfo = TimeManager.Instance.GetTimerInfo(GameConstants.DAILY_BONUS_TIMER_KEY);
      // No timer exists until the first pickup, so the countdown stays untouched until then.
      if (timerInfo == null)
        return;
      this._DailyBonusTimer.text = DateTimeHelper.FormatTimeIntervalCountDown(timerInfo._ExpirateDateTime);
      // Fill is the value from GetTimerInfoExpireteTime divided by the full timer length.
      this._DailyBonusProgressImmage.fillAmount = (float) TimeManager.GetTimerInfoExpireteTime(timerInfo) / (float) GameConstants.DAILY_BONUS_TIMER_VALUE;
    }

    public void Init()
    {
      this._Active = true;
      DateTime utcNow = DateTime.UtcNow;
      // Compares calendar dates, not elapsed hours: a last pickup two days ago gives 2 and resets
      // the streak, while yesterday gives 1 and keeps it.
      if ((utcNow.Date - GameModel.Instance._GameState._DailyBonusState._LastPickup.Date).Days > 1)
      {
        GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked = 0;
        GameModel.Instance.Save();
      }
      TimerInfoVO timerInfo = TimeManager.Instance.GetTimerInfo(GameConstants.DAILY_BONUS_TIMER_KEY);
      if (timerInfo != null)
      {
        if (timerInfo._IsExpired)
        {
          this._LockedDailyBonus.gameObject.Deactivate();
          this._TriggerDailyBonusButton.gameObject.Activate();
          this._BonusAvaliable = true;
        }
        else
        {
          this._LockedDailyBonus.gameObject.Activate();
          this._TriggerDailyBonusButton.gameObject.Deactivate();
          this._DailyBonusTimer.text = DateTimeHelper.FormatTimeIntervalCountDown(timerInfo._ExpirateDateTime);
          this._BonusAvaliable = false;
        }
      }
      else
      {
        // Without any timer, the bonus is offered only once every boost type in GameSettings has
        // been unlocked.
        if (GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked.Count != GameSettings._TicTacToeBoosts.Length)
        {
          this._BonusAvaliable = false;
          this._LockedDailyBonus.gameObject.Activate();
          this._TriggerDailyBonusButton.gameObject.Deactivate();
          this._DailyBonusTimer.text = ScriptLocalization.Get("PleasePlayToUnlockBoosts");
        }
        else
        {
          this._LockedDailyBonus.gameObject.Deactivate();
          this._TriggerDailyBonusButton.gameObject.Activate();
          this._BonusAvaliable = true;
        }
      }
    }

    public void OnDisable()
    {
      this._Active = false;
      // Stopping the reveal mid-way and reassigning every reward also runs Refresh on each chest,
      // leaving all of them closed and without glow.
      this.StopAllCoroutines();
      for (int index = 0; index < this._BonusItems.Length; ++index)
        this._BonusItems[index].SetBonus(this._DailyRewards[index]);
    }
  }
}
