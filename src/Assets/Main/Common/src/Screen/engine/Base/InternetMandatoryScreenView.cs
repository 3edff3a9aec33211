/*
 * Screen base that shows _NoInternetPanel and stops this screen's coroutines whenever
 * InternetChecker reports no connection, and calls the subclass's RefreshConnection when the
 * connection returns.
 */
using UnityEngine;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model.gds;
namespace Assets.Main.Common.src.Screen.engine.Base
{
    public abstract class InternetMandatoryScreenView : FadeableScreenView
    {
        public GameObject _NoInternetPanel;
        public abstract void RefreshConnection();
        public override void Init(params object[] initParams)
        {
            base.Init(initParams);
            // Init checks the current state directly and does not call RefreshConnection; that
            // happens in CheckInternet when the status changes to online.
            _NoInternetPanel.SetActive(!InternetChecker.Instance.IsInternetAvailable);
            if (!InternetChecker.Instance.IsInternetAvailable)
            {
                StopAllCoroutines();
            }
        }

        protected override void Start()
        {
            // Subscribed in Start and removed in OnDestroy, so the singleton does not keep calling
            // a destroyed screen.
            InternetChecker.Instance.CHANGE_STATUS.AddListener(CheckInternet);
            Log.Debug("Check internet set");
        }

        protected void OnDestroy()
        {
            InternetChecker.Instance.CHANGE_STATUS.RemoveListener(CheckInternet);
        }

        public void CheckInternet(bool internetAvaliable)
        {
            _NoInternetPanel.SetActive(!internetAvaliable);
            if (!internetAvaliable)
            {
                StopAllCoroutines();
            }
            else
            {
                RefreshConnection();
            }
        }
    }
}
