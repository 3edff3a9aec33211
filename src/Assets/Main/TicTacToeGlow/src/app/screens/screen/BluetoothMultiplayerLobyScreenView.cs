/*
 * Lets the two devices pair up over Bluetooth before a match. Host and Join each shut down any
 * running host or client before starting a new one on the network manager singleton. Update polls
 * the manager's connection flag every frame to show the opponent panel, and shows Play only on the
 * device running the server. The quit signals are subscribed in Awake. The start signal is
 * subscribed only while the screen is enabled, so an opponent's start message opens the grid
 * screen only from an enabled lobby.
 */
using Assets.Ads.Models.Enums;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    /// <summary>
    /// The Bluetooth lobby: creates a game (host) or joins the other device's game through the Bluetooth network
    /// manager, shows its connection log and the opponent; the host starts the match with Play, the other device
    /// follows the start message.
    /// </summary>
    public class BluetoothMultiplayerLobyScreenView : FadeableScreenView
    {
        public Button _HostButton;
        public Button _JoinButton;
        public Button _PlayButton;
        public Text _MultiLabel;
        public GameObject _OponentPanel;
        public Text _OponentName;
        public PlayerIconScript _OponentIcon;

        private static TicTacToeBluetoothNetworkManager Manager
        {
            get { return (TicTacToeBluetoothNetworkManager)NetworkManager.singleton; }
        }

        protected override void Awake()
        {
            base.Awake();
            // These are registered in Awake, not in OnEnable and OnDisable like the start
            // listener; the grid screen's Quit dispatches the player-quit signal, which StopGame
            // answers.
            Manager.PLAYER_QUIT_LISTENER.AddListener(StopGame);
            Manager.OPONENT_QUIT_LISTENER.AddListener(OponentQuit);
        }

        protected void Start()
        {
            _HostButton.onClick.AddListener(() =>
            {
                AnalyticsHelper.LogEvent("Multiplayer", "Bluetooth", "Host Game");
                // Any earlier host or client is stopped first, so switching roles never leaves the
                // old connection running.
                StopGame();
                Manager.StartHost();
            });

            _JoinButton.onClick.AddListener(() =>
            {
                AnalyticsHelper.LogEvent("Multiplayer", "Bluetooth", "Join Game");
                StopGame();
                Manager.StartClient();
            });

            // The grid screen gets no init parameters here, so it starts the game itself and sends
            // the start message to the other device.
            _PlayButton.onClick.AddListener(() => FadeScreen(ScreenIds.BluetoothMultiplayerGridScreen));
        }

        public override void Init(object[] initParams)
        {
            base.Init();
            // The manager keeps this screen's label as the place for its connection log.
            Manager._MultiLabel = _MultiLabel;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Manager.OPONENT_START_LISTENER.AddListener(OponentStart);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            Manager.OPONENT_START_LISTENER.RemoveListener(OponentStart);
        }

        protected void Update()
        {
            // The name and icon are copied only while the panel is still hidden, so they are
            // filled once when the connection appears rather than on every frame.
            if (Manager._OponentConnected && !_OponentPanel.activeSelf)
            {
                _OponentName.text = Manager._OponentUsername;
                _OponentIcon.SetIconOverride(Manager._OponentIcon);
            }
            _OponentPanel.SetActive(Manager._OponentConnected);
            // NetworkServer.active is true only on the hosting device, so only the host can start
            // the match.
            _PlayButton.gameObject.SetActive(Manager._OponentConnected && NetworkServer.active);
        }

        // The opponent started the match: open it at once, so that its first move finds the board.
        private void OponentStart(TicTacToeBluetoothStarGameMessage message)
        {
            ScreenHolder.Instance.ShowScreen(ScreenIds.BluetoothMultiplayerGridScreen, message);
        }

        private void OponentQuit()
        {
            // This only clears the flag; the next Update hides the opponent panel and the Play
            // button.
            Manager._OponentConnected = false;
        }

        private void StopGame()
        {
            // This also runs when nothing is connected, since Host and Join call it before
            // starting.
            if (NetworkServer.active)
            {
                Manager.StopHost();
            }
            else
            {
                Manager.StopClient();
            }
            Manager._OponentConnected = false;
        }

        public override void Back()
        {
            // An interstitial ad is shown before the connection is stopped and the multiplayer
            // screen fades in.
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
            StopGame();
            FadeScreen(ScreenIds.MultiplayerScreen);
        }
    }
}
