/*
 * Animates the symbol selector each frame. The object slides horizontally toward _posictionCircle
 * when the selected type equals the player's type, and toward _posictionCross otherwise. The cross
 * and circle fade so that the circle shows when Tile.TYPE_CIRCLE is selected and the cross shows
 * otherwise. SetPlayerSymbol picks the player and opponent sprites.
 */
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
    public class TicTacToeSelectorSymbol : SelectorSymbol
    {
        public DynamicMaterial _Cross;
        public DynamicMaterial _Circle;
        public Transform _PositionPlayer, _PositionOponent;
        public Transform _posictionCircle, _posictionCross;

        private void Update()
        {
            if (m_selectedType != m_playerType)
            {
                var position = gameObject.transform.position;

                // Moves a tenth of the remaining distance per frame: from 100 units away the steps
                // are 10, then 9, easing out without quite arriving, at a speed that depends on
                // frame rate.
                position.x += (_posictionCross.position.x - position.x)/10;
                gameObject.transform.position = position;
            }

            if (m_selectedType == m_playerType)
            {
                var position = gameObject.transform.position;
                position.x += (_posictionCircle.position.x - position.x)/10;
                gameObject.transform.position = position;
            }

            if (m_selectedType == Tile.TYPE_CIRCLE)
            {
                var cross = _Cross._Color.a;
                // Alpha moves a twentieth of the way to its target each frame; for example, 1
                // becomes 0.95, then 0.9025.
                cross += (0 - _Cross._Color.a)/20;
                _Cross.SetAlpha(cross);

                var circle = _Circle._Color.a;
                circle += (1 - _Circle._Color.a)/20;
                _Circle.SetAlpha(circle);
            }
            else
            {
                var cross = _Cross._Color.a;
                cross += (1 - _Cross._Color.a)/20;
                _Cross.SetAlpha(cross);

                var circle = _Circle._Color.a;
                circle += (0 - _Circle._Color.a)/20;
                _Circle.SetAlpha(circle);
            }
        }

        public override void SetPlayerSymbol(int type)
        {
            m_playerType = type;
            // Sprites are indexed by type - 1, so symbol types start at 1. The opponent gets the
            // sprite of type.ReverseSymbol().
            _ImagePlayer.sprite = _Sprites[type - 1];
            _ImageOponent.sprite = _Sprites[type.ReverseSymbol() - 1];
        }

        public override void SetPlayerSymbol(int type, bool initPlayer)
        {
           // initPlayer is ignored.
           SetPlayerSymbol(type);
        }
    }
}
