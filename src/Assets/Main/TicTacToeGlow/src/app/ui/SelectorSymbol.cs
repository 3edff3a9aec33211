/*
 * Abstract base for a Unity component that records a selected type and a player symbol type, and
 * shows the player's and the opponent's symbol sprites. Subclasses implement the two-argument
 * SetPlayerSymbol, while the one-argument version stores the type and swaps both images.
 */
using UnityEngine;

using Assets.External_Assets.DORDELIX;
using Assets.Main.TicTacToeGlow;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Extensions;

using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.ai;

namespace Assets.Main.TicTacToeGlow.src.app.ui {
    public abstract class SelectorSymbol: MonoBehaviour {

        //---------------------------------------------
        //protected properties

        protected int m_selectedType;
        /// <summary>
        /// Set only by SetPlayerSymbol(int).
        /// </summary>
        protected int m_playerType;

        //---------------------------------------------
        //public properties

        public Sprite[] _Sprites;
        public MonoGraphic _ImagePlayer;
        public MonoGraphic _ImageOponent;

        //---------------------------------------------
        //public methods

        public abstract void SetPlayerSymbol(int type, bool initPlayer);

        //---------------------------------------------
        //private methods

        private void Star() {

        }

        //---------------------------------------------
        //public methods

        public virtual void Select(int type) {
            m_selectedType = type;
        }

        public virtual void SetPlayerSymbol(int type) {
            m_playerType = type;

            if (_Sprites.Length > 0) {
                // Types are 1-based sprite indices, so type 1 shows _Sprites[0]. The opponent
                // image uses BoardHelper.ReverseSymbol of the type, also minus one. With an empty
                // _Sprites array, both images are left unchanged.
                _ImagePlayer.sprite = _Sprites[type - 1];
                _ImageOponent.sprite = _Sprites[BoardHelper.ReverseSymbol(type) - 1];
            }

        }

    }
}
