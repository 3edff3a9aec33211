/*
 * Shop popup whose buttons forward purchase requests to `Purchaser`. The Done button and the back
 * action both close the popup through `ScreenHolder`, or destroy the popup directly when no holder
 * exists. `Init` shows the draw-hints item only when the current game is the one named "Draw
 * lines".
 */
using System.Linq;
using Assets.External_Assets.Utils;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    public class ShopPopupView : BasePopupScreen
    {
        public Button _RemoveAdsButton;
        public Button _UnlimitedUndoButton;
        public GameObject _DrawHintsItem;
        public Button _DoneButton;


        protected void Start()
        {
            _RemoveAdsButton.onClick.AddListener(
               delegate { Purchaser.Instance.BuyRemoveAds(); });
            _UnlimitedUndoButton.onClick.AddListener(
               delegate { Purchaser.Instance.BuyUnlimitedUndo(); });

            _DoneButton.onClick.AddListener(DoneButtonClick);
        }

        /// <summary>
        /// Destroying the object directly covers the case where the popup was opened without a
        /// `ScreenHolder`.
        /// </summary>
        private void DoneButtonClick()
        {
            if (ScreenHolder.Instance != null)
            {
                ScreenHolder.Instance.CloseLastPopup();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Routes the back action through the same close path as the Done button.
        /// </summary>
        public override void Back()
        {
            Log.Debug("overriden back clicked");
            DoneButtonClick();
        }


        public override void Init(object[] initParams)
        {
            base.Init(initParams);
            // Matches the exact game name; when no game has that name the result is null and the
            // hints item stays hidden.
            var drawLines = GameSettings._AvaliableGames.FirstOrDefault(x => x._Name == "Draw lines");
            if (drawLines != null && GameModel.Instance._GameState._CurrentGameId == drawLines._Id)
            {
                _DrawHintsItem.Activate();
            }
            else
            {
                _DrawHintsItem.Deactivate();
            }
        }
    }
}
