/*
 * Keeps one current full screen plus a stack of open popups under this transform and switches
 * between them by screen id. Awake gathers the predefined ScreenItem entries by reflection.
 * ShowScreen finds or creates the item, loads and injects its prefab the first time it is used,
 * and then hands it to OpenScreen or OpenPopup. The close methods pop popups and reveal whatever
 * is beneath. Every change ends by dispatching _ScreenChangeSignal, and the Escape key is routed
 * to the Back of the topmost view.
 */
using System.Reflection;
using Nordedor.Framework.Utils.Extensions;
using System.Collections.Generic;
using System.Linq;
using Assets.NordeDor.Unity.Framework.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.Screen.engine
{
    using Base;

    public class ScreenHolder : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// Set in Awake, so callers such as popups can reach the holder without injection.
        /// </summary>
        public static ScreenHolder Instance;
        /// <summary>
        /// A static copy of the current full screen's id, updated only by OpenScreen.
        /// </summary>
        public static string _CurrentScreen;
        public ScreenItem _CurrentScreenItem;

        private readonly List<ScreenItem> _Screens = new List<ScreenItem>();
        /// <summary>
        /// Treated as a stack: the last entry is the topmost popup.
        /// </summary>
        public List<ScreenItem> _OpenedPopups = new List<ScreenItem>();
        private bool m_preventEscapeClick;
        public bool _Active = true;

        [Inject]
        public ScreenChangeSingal _ScreenChangeSignal
        {
            get;
            set;
        }

        public bool _PreventEscapeClick
        {
            get
            {
                return this.m_preventEscapeClick;
            }
            set
            {
                this.m_preventEscapeClick = value;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            Instance = this;
            
            // Every public static field of ScreenIds and ScreenIds.GlowChess is cast to
            // ScreenItem, so a field of any other type makes the cast throw here.
            foreach( var field in typeof(ScreenIds).GetFields(BindingFlags.Public | BindingFlags.Static).Concat(typeof(ScreenIds.GlowChess).GetFields(BindingFlags.Public | BindingFlags.Static)) )
            {
                _Screens.Add((ScreenItem)field.GetValue(null)); 
            }

            foreach (var screen in _Screens)
            {
                if (screen._Screen != null)
                {
                    // Items that already have an instance are reparented and hidden, so nothing
                    // shows until ShowScreen opens it.
                    screen._Screen.transform.SetParent(transform, false);
                    screen._Screen.SetActive(false);
                }
            }
        }

        public IScreenView ShowScreen(string screenId, params object[] initParams)
        {
            // Asking for the screen already current only reactivates it, with no Init, fade or
            // signal.
            if (_CurrentScreenItem != null && _CurrentScreenItem._ScreenId == screenId)
            {
                _CurrentScreenItem._Screen.gameObject.Activate();
                return _CurrentScreenItem._Screen.GetComponent<IScreenView>();
            }

            if (_OpenedPopups.Count > 0)
            {
                var popup = _OpenedPopups.Find(x => x._ScreenId == screenId);
                // An already open popup is returned as it is, without Init or reordering.
                if (popup != null)
                {
                    return popup._Screen.GetComponent<IScreenView>();
                }
            }
            var screenItem = _Screens.Find(x => x._ScreenId == screenId);
            if (screenItem == null)
            {
                // An id that is not predefined becomes a new popup item that hides what is under
                // it.
                screenItem = new ScreenItem(screenId, null, true, true);
                _Screens.Add(screenItem);
            }

            if (screenItem._Screen == null)
            {
                // The id doubles as the Resources path of the prefab, which is instantiated once
                // and reused afterwards.
                screenItem._Screen = Instantiate(Resources.Load<GameObject>(screenItem._ScreenId));
                screenItem._Screen.transform.SetParent(transform, false);
                ResolveInjections(screenItem);
                // The new instance is kept hidden until OpenScreen or OpenPopup activates it.
                screenItem.Deactivate();
            }

            if (screenItem._IsPopup)
                return OpenPopup(screenItem, initParams);
            else
                return OpenScreen(screenItem, initParams);
        }

        private static void ResolveInjections(ScreenItem screenItem)
        {
            // Runtime-instantiated views are registered with the injection context here, because
            // only ScreenView offers InjectionInit.
            var view = screenItem._Screen.GetComponent<ScreenView>();

            if (view)
            {
                view.InjectionInit();
            }

        }

        private IScreenView OpenScreen(ScreenItem screenItem, params object[] initParams)
        {
            if (_CurrentScreenItem._Screen != null)
            {
                // The outgoing screen is faded out and hidden before the new one is initialized.
                _CurrentScreenItem._Screen.GetComponent<IScreenView>().FadeOut();
                _CurrentScreenItem.Deactivate();
            }

            // Init runs while the new screen is still inactive; FadeIn runs only after it is
            // activated.
            screenItem._Screen.GetComponent<IScreenView>().Init(initParams);
            _CurrentScreenItem = screenItem;
            _CurrentScreen = screenItem._ScreenId;
            screenItem.Activate();
            screenItem._Screen.GetComponent<IScreenView>().FadeIn();
            ScreenChange(screenItem);
            LogScreen(screenItem, "Screen");
            return screenItem._Screen.GetComponent<IScreenView>();
        }

        protected virtual void LogScreen(ScreenItem screenItem, string type)
        {

        }

        private IScreenView OpenPopup(ScreenItem screenItem, params object[] initParams)
        {
            // The background is rendered before the popup is activated, so it is captured without
            // the popup on screen.
            screenItem._Screen.GetComponent<IScreenView>().RenderBackground();
            screenItem._Screen.GetComponent<IScreenView>().Init(initParams);
            screenItem.Activate();
            // Moving the popup to the last sibling draws it above every other child.
            screenItem._Screen.transform.SetAsLastSibling();
            _OpenedPopups.Add(screenItem);
            screenItem._Screen.GetComponent<IScreenView>().FadeIn();
            // The full screen is always hidden under a popup; with _HideScreensUnder set, all
            // earlier popups are hidden too, leaving only the new last entry visible.
            if (_CurrentScreenItem != null)
                _CurrentScreenItem.Deactivate();
            if (screenItem._HideScreensUnder)
            {
                for (var i = 0; i < _OpenedPopups.Count - 1; i++)
                {
                    _OpenedPopups[i].Deactivate();
                }
            }
            ScreenChange(screenItem);
            LogScreen(screenItem, "Popup");
            return screenItem._Screen.GetComponent<IScreenView>();
        }

        public void CloseAllPopups()
        {
            // The loop walks backwards so that removing the entry at i leaves the lower indices
            // untouched.
            for (var i = _OpenedPopups.Count - 1; i >= 0; i--)
            {
                _OpenedPopups[i]._Screen.GetComponent<IScreenView>().FadeOut();
                _OpenedPopups[i].Deactivate();
                _OpenedPopups.Remove(_OpenedPopups[i]);
            }
            if (_CurrentScreenItem != null)
            {
                _CurrentScreenItem.Activate();
                LogScreen(_CurrentScreenItem, "Screen");
            }
            // The signal carries the full screen, which is what is visible once no popup remains.
            ScreenChange(_CurrentScreenItem);
        }

        public void CloseLastPopup()
        {
            if (_OpenedPopups.Count > 0)
            {
                _OpenedPopups[_OpenedPopups.Count - 1]._Screen.GetComponent<IScreenView>().FadeOut();
                _OpenedPopups[_OpenedPopups.Count - 1].Deactivate();
                _OpenedPopups.Remove(_OpenedPopups[_OpenedPopups.Count - 1]);
            }
            // After the top popup is removed, the next popup is shown if one remains; otherwise
            // the full screen is shown.
            if (_OpenedPopups.Count > 0)
            {
                _OpenedPopups[_OpenedPopups.Count - 1].Activate();
                LogScreen(_OpenedPopups[_OpenedPopups.Count - 1], "Popup");
            }
            else if (_CurrentScreenItem != null)
            {
                _CurrentScreenItem.Activate();
                LogScreen(_CurrentScreenItem, "Screen");
            }
            // The signal always carries the full screen item, even when another popup becomes the
            // visible one.
            ScreenChange(_CurrentScreenItem);
        }

        public void FadeScreen(ScreenItem screen, params object[] initParams)
        {
            // The screen change waits for the black overlay to fade in over 0.25 seconds only when
            // the current screen has a FadeableScreenView; otherwise it happens at once.
            if (_CurrentScreenItem != null && _CurrentScreenItem._Screen.GetComponent<FadeableScreenView>() != null)
            {
                var fadeableScreenView = _CurrentScreenItem._Screen.GetComponent<FadeableScreenView>();
                EffectLayer.Instance.ParticleChanceScreen();
                fadeableScreenView._FadeInBlack.enabled = true;
                fadeableScreenView._FadeInBlack.color = FadeableScreenView.GetCurrentGameColor();
                fadeableScreenView._FadeInBlack.DOFade(1f, .25f).SetEase(Ease.OutSine).OnComplete(() =>
                {
                    ShowScreen(screen, initParams);
                });
            }
            else
            {
                ShowScreen(screen, initParams);
            }
        }

        public ScreenItem GetCurrentOpenedScreen()
        {
            // Returns the topmost popup, or the full screen when no popup is open.
            return _OpenedPopups.Any() ? _OpenedPopups.Last() : _CurrentScreenItem;
        }

        public IScreenView ShowScreen(ScreenItem screen, params object[] initParams)
        {
            return ShowScreen(screen._ScreenId, initParams);
        }

        public T ShowScreen<T>(ScreenItem screen, params object[] initParams) where T : ScreenView
        {
            // The cast throws when the resolved view is not of type T.
            return (T)ShowScreen(screen._ScreenId, initParams);
        }

        private void Update()
        {
            // While _PreventEscapeClick is set, Escape is ignored.
            if (!m_preventEscapeClick)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    NavigationBackClicked();
                }
            }
        }

        private void NavigationBackClicked()
        {
            if (_OpenedPopups.Count > 0)
            {
                // Back goes to the topmost popup, which must carry a BasePopupScreen; otherwise it
                // goes to the current screen's ScreenView.
                _OpenedPopups[_OpenedPopups.Count - 1]._Screen.GetComponent<BasePopupScreen>().Back();
            }
            else
            {
                _CurrentScreenItem._Screen.GetComponent<ScreenView>().Back();
            }
        }


        private void ScreenChange(ScreenItem item)
        {
            _ScreenChangeSignal.Dispatch(item);
        }
    }
}
