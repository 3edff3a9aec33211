/*
 * Main hub screen that fills and animates the game list when it starts. On a first session, if the
 * tutorial guide has not been clicked yet, it points at the first game item. Because the list may
 * be empty at first, the tutorial step polls every half second and gives up after a fixed number
 * of tries. Going back closes popups, shows an interstitial ad and opens the exit popup.
 */
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.TimeManazment;

namespace Assets.Main.Common.src.Screen
{
    public class GameHubScreen : FadeableScreenView
    {
        public GameHubList _Gameslist;

        public TutorialGuideScript _TutorialGuide;

        public bool _UpdateProgress;

        /// <summary>
        /// Counts failed attempts to find a first game item; limits the polling in
        /// TutorialOnFirstItem.
        /// </summary>
        private int _tutorialsRetries;

        public override void Back()
        {
            base.Back();
            ScreenHolder.Instance.CloseAllPopups();
            // Shows the interstitial before the exit popup is opened.
            Assets.Main.src.app.components.AdsHelper.Instance.Interstitial.Show(Ads.Models.Enums.InterestPosition.ExitGame);
            ScreenHolder.Instance.ShowScreen(ScreenIds.ExitGamePopup);
        }

        public void Start()
        {
            _Gameslist.Init();
            _Gameslist.AnimateItems();

            // Runs only when the guide has not been clicked and the session counter is 0 or 1.
            if (!_TutorialGuide._Clicked 
                    && GameModel.Instance._GameState.SessionCounter <= 1)
            {
                ShowTutorial();
            }

        }
        public void ShowTutorial()
        {
            // Delays by 0.5 seconds so the list items have time to appear.
            TimeoutSingleton.Add(0.5f, TutorialOnFirstItem);
        }

        void TutorialOnFirstItem()
        {
            if (_Gameslist._GameItems.Any())
            {
                var rect = _Gameslist._GameItems[0].GetComponent<UnityEngine.RectTransform>();
                // The highlight rectangle uses x = 0, the item's y converted into the guide's
                // local space, and the item's own width and height.
                _TutorialGuide.Show(new UnityEngine.Rect(0, _TutorialGuide.transform.InverseTransformPoint(rect.transform.position).y, rect.rect.width, rect.rect.height), string.Empty, () =>
                {
                    // Finishing the tutorial presses the first game's play button for the player.
                    _Gameslist._GameItems[0]._PlayButton.onClick.Invoke();
                   
                });
            } else
            {
                // Schedules again while fewer than 4 retries have failed, so there are at most 5
                // attempts, spread over about 2.5 seconds.
                if (_tutorialsRetries < 4)
                {
                    TimeoutSingleton.Add(0.5f, TutorialOnFirstItem);
                }
                _tutorialsRetries++;
            }
        }
        void OnEnable()
        {
            base.OnEnable();
            FadeIn(null);
        }

        public override void Init(object[] initParams)
        {
            base.Init(initParams);
        }
    }
}
