/*
 * Central screen navigator. Awake collects every ScreenItem from the public static fields of
 * ScreenIds and its nested GlowChess, Common and SuperLines classes, then parents any pre-assigned
 * screen objects under this holder, hidden. ShowScreen resolves an id to an item, instantiating
 * its prefab from Resources on first use. It routes the item to OpenScreen, which replaces the
 * single current full screen, or to OpenPopup, which pushes onto the _OpenedPopups stack drawn
 * above it. Each open or close through these methods runs _ScreenChangeCallbacks and logs a screen
 * to analytics.
 */
using Assets.Main.Common.src.Models;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Main.TicTacToeGlow.src;
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;
using Assets.Main.Common.src.Screen.engine.Base;
using Assets.Main.Common.src.UI;
using Assets.Main.src.app.components;
using DG.Tweening;

namespace Assets.Main.Common.src.Screen.engine
{
    public class ScreenHolder : MonoBehaviour
    {
        public static ScreenHolder Instance;

        /// <summary>
        /// Static mirror of _CurrentScreenItem's id, set only by OpenScreen, so it never names a
        /// popup.
        /// </summary>
        public static string _CurrentScreen;
        public bool _Active = true;

        private readonly List<ScreenItem> _Screens = new List<ScreenItem>();
        /// <summary>
        /// Stack of open popups, topmost last; its order is also draw order, because OpenPopup
        /// moves each new one to the last sibling.
        /// </summary>
        public List<ScreenItem> _OpenedPopups = new List<ScreenItem>();
        /// <summary>
        /// Must be assigned before the first full screen opens, since OpenScreen and the close
        /// methods read it without a null check.
        /// </summary>
        public ScreenItem _CurrentScreenItem;

        public MonoCallback[] _ScreenChangeCallbacks;
        private bool m_preventEscapeClick;

        public bool _PreventEscapeClick
        { get { return m_preventEscapeClick; } set { m_preventEscapeClick = value; } }

        // Use this for initialization
        void Awake()
        {
            Instance = this;
            var screenFields = typeof(ScreenIds).GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo info in screenFields)
            {
                // Each public static field of these classes must hold a ScreenItem, or the cast
                // throws.
                _Screens.Add(((ScreenItem) info.GetValue(null)));
            }
            var screenFields2 = typeof(ScreenIds.GlowChess).GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo info in screenFields2)
            {
                _Screens.Add(((ScreenItem)info.GetValue(null)));
            }
            
            var screenFields3 = typeof(ScreenIds.Common).GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo info in screenFields3)
            {
                _Screens.Add(((ScreenItem)info.GetValue(null)));
            }
            var screenFields4 = typeof(ScreenIds.SuperLines).GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo info in screenFields4)
            {
                _Screens.Add(((ScreenItem)info.GetValue(null)));
            }
            foreach (ScreenItem screen in _Screens)
            {
                // Items with a scene object are adopted and hidden here; items without one are
                // loaded lazily by ShowScreen.
                if (screen._Screen != null)
                {
                    screen._Screen.transform.SetParent(transform, false);
                    screen._Screen.SetActive(false);
                }
            }
        }

       
        public IScreenView ShowScreen(string screenId, params object[] initParams)
        {
            // Reopening the current screen only reactivates it: no Init, fade or callbacks run,
            // and initParams are not passed on.
            if (_CurrentScreenItem != null && _CurrentScreenItem._ScreenId == screenId)
            {
                _CurrentScreenItem._Screen.Activate();
                return _CurrentScreenItem._Screen.GetComponent<IScreenView>();
            }

            if (_OpenedPopups.Count > 0)
            {
                // An already open popup is returned as is, without Init and without being moved to
                // the top.
                var popup = _OpenedPopups.Find(x => x._ScreenId == screenId);
                if (popup != null)
                {
                    return popup._Screen.GetComponent<IScreenView>();
                }
            }

            var screen = _Screens.Find(x => x._ScreenId == screenId);
            if (screen == null)
            {
                // An id not in the registry is added with no object and the constructor flags
                // shown.
                screen = new ScreenItem(screenId,null, true, true);
                _Screens.Add(screen);
            }
            if (screen._Screen == null)
            {
                // The id doubles as the Resources path; the new instance is parented here and
                // hidden until OpenScreen or OpenPopup activates it.
                screen._Screen = Instantiate(Resources.Load<GameObject>(screen._ScreenId));
                screen._Screen.transform.SetParent(transform, false);
                screen.Deactivate();
            }
            if (screen._IsPopup)
            {
                return OpenPopup(screen, initParams);

            }
            else
            {
                return OpenScreen(screen, initParams);
            }
        }

        private IScreenView OpenScreen(ScreenItem screenItem, params object[] initParams)
        {
          
            // Order matters: the old screen fades out and hides first, and the new view receives
            // Init before it is activated and faded in, so its state is set before it becomes
            // visible.
            if (_CurrentScreenItem._Screen != null)
            {
                _CurrentScreenItem._Screen.GetComponent<IScreenView>().FadeOut();
                
                _CurrentScreenItem.Deactivate();
            }
            screenItem._Screen.GetComponent<IScreenView>().Init(initParams);
            _CurrentScreenItem = screenItem;
            _CurrentScreen = screenItem._ScreenId;
            screenItem.Activate();
            screenItem._Screen.GetComponent<IScreenView>().FadeIn();
            MainContext.Instance.GoogleAnalyticsV4.LogScreen(screenItem._ScreenId);
            MainContext.Instance.GoogleAnalyticsV4.LogEvent("ScreenHolder", "OpenScreen", screenItem._ScreenId, 0);
            ScreenChange();
            return screenItem._Screen.GetComponent<IScreenView>();
        }

        private IScreenView OpenPopup(ScreenItem screenItem, params object[] initParams)
        {
            // A popup leaves the screen under it in _CurrentScreenItem, and that screen is hidden
            // here whatever _HideScreensUnder says.
            screenItem._Screen.GetComponent<IScreenView>().RenderBackground();
            screenItem._Screen.GetComponent<IScreenView>().Init(initParams);
            screenItem.Activate();
            screenItem._Screen.transform.SetAsLastSibling();
            _OpenedPopups.Add(screenItem);
            screenItem._Screen.GetComponent<IScreenView>().FadeIn();
            if (_CurrentScreenItem != null)
            {
                _CurrentScreenItem.Deactivate();
            }
            if (screenItem._HideScreensUnder)
            {
             
                // Count - 1 skips the popup just pushed: with three popups open, indexes 0 and 1
                // are hidden and 2 stays visible.
                for (int x = 0; x < _OpenedPopups.Count - 1; x++)
                {
                    
                    _OpenedPopups[x].Deactivate();
                }
            }
            MainContext.Instance.GoogleAnalyticsV4.LogScreen(screenItem._ScreenId);
            MainContext.Instance.GoogleAnalyticsV4.LogEvent("ScreenHolder", "OpenPopup", screenItem._ScreenId, 0);
            ScreenChange();
            return screenItem._Screen.GetComponent<IScreenView>();
        }

        public void CloseAllPopups()
        {
            // Walks from the top down, so removing an entry does not shift indexes still to be
            // visited.
            for (int x = _OpenedPopups.Count - 1; x >= 0; x--)
            {
                _OpenedPopups[x]._Screen.GetComponent<IScreenView>().FadeOut();
                _OpenedPopups[x].Deactivate();
                _OpenedPopups.Remove(_OpenedPopups[x]);
            }
            if (_CurrentScreenItem != null)
            {
                _CurrentScreenItem.Activate();
            }
            ScreenChange();
            MainContext.Instance.GoogleAnalyticsV4.LogScreen(_CurrentScreenItem._ScreenId);
        }

        public void CloseLastPopup()
        {
            if (_OpenedPopups.Count > 0)
            {
                _OpenedPopups[_OpenedPopups.Count-1]._Screen.GetComponent<IScreenView>().FadeOut();
                _OpenedPopups[_OpenedPopups.Count - 1].Deactivate();
                _OpenedPopups.Remove(_OpenedPopups[_OpenedPopups.Count - 1]);
            }
            // Only the new top popup is reactivated, so lower popups hidden by _HideScreensUnder
            // stay hidden until they become the top; with no popups left, the full screen comes
            // back.
            if (_OpenedPopups.Count > 0)
            {
                _OpenedPopups[_OpenedPopups.Count - 1].Activate();    
            }
            else if (_CurrentScreenItem != null)
            {
                _CurrentScreenItem.Activate();
            }
            ScreenChange();
            MainContext.Instance.GoogleAnalyticsV4.LogScreen(_CurrentScreenItem._ScreenId);
        }

        /// <summary>
        /// Same transition as FadeableScreenView.FadeScreen, but run from outside on the current
        /// screen's overlay; a current screen without a FadeableScreenView switches at once.
        /// </summary>
        public void FadeScreen(ScreenItem screen, params object[] initParams)
        {
            if (_CurrentScreenItem != null && _CurrentScreenItem._Screen.GetComponent<FadeableScreenView>() != null)
            {
                FadeableScreenView pop = _CurrentScreenItem._Screen.GetComponent<FadeableScreenView>();
                EffectLayer.Instance.ParticleChanceScreen();
                pop._FadeInBlack.enabled = true;
                Color color = Assets.Main.TicTacToeGlow.src.game.def.GameSettings._GameColors[GameModel.Instance._GameState._CurrentGameId];
                color.a = 0f;
                pop._FadeInBlack.color = color;
                pop._FadeInBlack.DOFade(1f, 0.25f).SetEase(Ease.OutSine).OnComplete(() => Instance.ShowScreen(screen, initParams));
            }
            else
            {
                ShowScreen(screen, initParams);
            }
        }

        public ScreenItem GetCurrentOpenedScreen()
        {
            return _OpenedPopups.Any() ? _OpenedPopups.Last() : _CurrentScreenItem;
        }

        public IScreenView ShowScreen(ScreenItem screen, params object[] initParams)
        {
            return ShowScreen(screen._ScreenId, initParams);
        }

        public T ShowScreen<T>(ScreenItem screen, params object[] initParams)
        {
            // The explicit cast throws if the returned view is not a T.
            return (T) ShowScreen(screen._ScreenId, initParams);
        }

        /// <summary>
        /// The top popup must carry a BasePopupScreen, whose Back closes it. Without popups, the
        /// main menu asks to exit through ExitGamePopup, and any other screen shows an interstitial
        /// at POSITION_BASIC before running its own Back.
        /// </summary>
        private void NavigationBackClicked()
        {
            if (_OpenedPopups.Count > 0)
            {
                 _OpenedPopups[_OpenedPopups.Count - 1]._Screen.GetComponent<BasePopupScreen>().Back();
            }
            else
            {
                if (_CurrentScreenItem._ScreenId == ScreenIds.MainMenuScreen._ScreenId)
                {
                    ShowScreen(ScreenIds.ExitGamePopup);
                }
                else
                {
                    AdsHelper.Instance.Interstitial.Show("POSITION_BASIC");
                    _CurrentScreenItem._Screen.GetComponent<ScreenView>().Back();
                }
            }
        }

        private void ScreenChange()
        {
            // Invokes every callback in array order, on a list copy of the array.
            _ScreenChangeCallbacks.ToList().ForEach(x =>
            {
                x.Call();
            });
        }
    }


    
}
