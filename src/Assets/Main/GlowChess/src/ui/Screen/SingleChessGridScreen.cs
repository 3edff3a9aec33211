/*
 * Init builds the board on the shared ChessBoard instance, Update reads that board's turn flag
 * every frame, and Back hides the board before leaving, so all three depend on the same singleton.
 */
using Assets.Main.GlowChess.src.game;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Main.GlowChess.src.ui.Screen
{
    public class SingleChessGridScreen : FadeableScreenView
    {
        public Button OptionButton;
        public Button BackButton;
        public Text _TurnText;

        protected void Start()
        {
            // Listeners are added once in Start, so repeated Init calls don't stack duplicate
            // handlers.
            OptionButton.onClick.AddListener(() => ScreenHolder.Instance.ShowScreen(ScreenIds.OptionsPopup));
            BackButton.onClick.AddListener(Back);
        }

        public override void Back()
        {
            ChessBoard._Instance.Hide();
            FadeScreen(ScreenIds.GlowChess.ChessMainMenuScreen);
            UnityEngine.Screen.orientation = ScreenOrientation.Portrait;
        }

        public override void Init(object[] initParams)
        {
            base.Init(initParams);
            // Only LandscapeLeft yields 2; portrait, LandscapeRight and any other orientation
            // yield 1.
            ChessBoard._Instance.InitBoard(8, 8, UnityEngine.Screen.orientation == ScreenOrientation.LandscapeLeft ? 2 : 1); 
        }

        // Update is called once per frame
        protected void Update()
        {
            // Polling each frame keeps the label current without the board manager notifying this
            // screen.
            _TurnText.text = ChessBoard._Instance._BoardManger._IsPlayerTurn ? "Player" : "Oponent";
        }
    }
}
