/*
 * Popup for choosing a game. It hides the scene's GamePicker while it is enabled and shows the
 * picker again on Back. Back closes the popup through ScreenHolder when one exists in the scene;
 * otherwise the popup destroys its own object.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;

namespace Assets.Main.Common.src.Popup
{
    public class GameSelectPopupView : BasePopupScreen
    {
        public override void Init(object[] initParams)
        {
            base.Init(initParams);

            RenderBackground();
        }

        void OnEnable()
        {
            GameObject.FindObjectOfType<GamePicker>().Hide();
        }

        public override void Back()
        {
            var helper = GameObject.FindObjectOfType<ScreenHolder>();
            if (helper != null)
            {
                ScreenHolder.Instance.CloseLastPopup();
            }
            else
            {
                Destroy(gameObject);
            }

            GameObject.FindObjectOfType<GamePicker>().Show();
        }
    }
}
