using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Disconnect
{
    // Shown when the opponent is inactive: the player leaves the match or goes back to it (the panel hides).
    public class DisconnectPanelScript : MonoBehaviour
    {
        public Button _LeaveButton;
        public Button _BackButton;

        public Signal LEAVE_DISPATCHER = new Signal();
        public Signal BACK_DISPATCHER = new Signal();

        private void Start()
        {
            _LeaveButton.onClick.AddListener(() => LEAVE_DISPATCHER.Dispatch());
            _BackButton.onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
                BACK_DISPATCHER.Dispatch();
            });
        }
    }
}
