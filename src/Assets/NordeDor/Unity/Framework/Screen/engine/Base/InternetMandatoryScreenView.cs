/*
 * A fading screen that needs a network connection. It shows _NoInternetPanel and stops the view's
 * coroutines while InternetChecker reports no connection. Start subscribes to the checker's status
 * changes and OnDestroy unsubscribes. When the connection comes back, the subclass's
 * RefreshConnection runs.
 */
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.Screen.engine.Base
{
    public abstract class InternetMandatoryScreenView : FadeableScreenView
    {
        public GameObject _NoInternetPanel;

        public override void Init(params object[] initParams)
        {
            base.Init(initParams);
            _NoInternetPanel.SetActive(!InternetChecker.Instance.IsInternetAvailable);
            // Stopping coroutines here halts any work that a subclass started before or during the
            // base Init.
            if (!InternetChecker.Instance.IsInternetAvailable) { StopAllCoroutines(); }
        }

        protected void Start()
        {
            InternetChecker.Instance.CHANGE_STATUS.AddListener(CheckInternet);
            Log.Debug("Check internet set");
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Removing the listener stops the checker from calling back into a destroyed view.
            InternetChecker.Instance.CHANGE_STATUS.RemoveListener(CheckInternet);
        }

        public void CheckInternet(bool internetAvaliable)
        {
            _NoInternetPanel.SetActive(!internetAvaliable);
            if (!internetAvaliable) { StopAllCoroutines(); }
            else{RefreshConnection();}
        }

        public abstract void RefreshConnection();
    }
}
