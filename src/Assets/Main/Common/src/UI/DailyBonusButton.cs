/*
 * Daily bonus button that shakes on a repeating loop to draw attention. Clicking it moves to the
 * shop, clears the shared visible flag and destroys the button. It also destroys itself as soon as
 * a game is running, which Update checks by a nonzero current game id. OnDestroy kills the looping
 * tween.
 */
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;
using Assets.Main.Common.src.MonoBehaviours;

namespace Assets.Main.Common.src.UI
{
    public class DailyBonusButton : MonoBehaviour
    {
        private Sequence _sequence;

        void Start()
        {
            // One cycle: wait 1 s, shake position for 1 s, wait 2 s, shake scale for 1 s, wait 2
            // s, so one cycle lasts 7 seconds.
            Sequence sequence = DOTween.Sequence();
            _sequence = sequence;
            sequence.AppendInterval(1f);
            sequence.Append(transform.DOShakePosition(1, new Vector3(8,8), 10, 90, false, true));
            sequence.AppendInterval(2f);
            sequence.Append(transform.DOShakeScale(1, 0.2f, 10, 90f, true));
            sequence.AppendInterval(2f);
            // A loop count of -1 repeats the cycle forever, so the sequence has to be killed in
            // OnDestroy.
            sequence.SetLoops(-1);
        }

        public void ButtonClick()
        {
            AnalyticsHelper.LogEvent("99_DailyBonus", "Daily Bonus Navigation Click");

            // Does nothing when the shop is already the current screen.
            if (ScreenHolder.Instance._CurrentScreenItem._ScreenId != ScreenIds.ShopScreen._ScreenId)
            {
                ScreenHolder.Instance.FadeScreen(ScreenIds.ShopScreen, ScreenHolder.Instance._CurrentScreenItem);
                ScreenHolder.Instance.CloseLastPopup();
                // Clearing this flag lets ScheduledEventsCheck offer the daily bonus again.
                IndependentPopupHandler._Instance._DailyBonusButtonVisible = false;
                Destroy(gameObject);
            }
        }

        void Update()
        {
            if (GameModel.Instance._GameState._CurrentGameId != 0)
            {
                Destroy(gameObject);
            }
        }

        void OnDestroy()
        {
            if (_sequence != null)
            {
                // Killing the tween stops it from running against a destroyed transform.
                _sequence.Kill();
                _sequence = null;
            }
        }

    }
}
