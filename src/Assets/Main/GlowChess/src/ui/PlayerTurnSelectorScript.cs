/*
 * Shows whose turn it is by moving a selector symbol over the player or opponent side, tinting it,
 * and fading the side images and thumbnails so the active side stands out. InitTurn and
 * SetPlayerSymbol apply colour and position with no animation. Select goes through
 * PlayerTurnChage, which tweens them with DOTween over _AnimationTime. Select compares the
 * selected type with m_playerType, which SetPlayerSymbol stores.
 */
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

namespace Assets.Main.GlowChess.src.ui
{
    public class PlayerTurnSelectorScript : SelectorSymbol
    {

        public Transform _SelectorSymbol;
        public Transform _PlayerPosition;
        public Transform _OponentPosition;
        public Assets.External_Assets.DORDELIX.MonoGraphic _ImageThumbnailPlayer;
        public Assets.External_Assets.DORDELIX.MonoGraphic _ImageThumbnailOponent;
        [Range(-1,1)]
        public Color _PlayerColor = Color.white;
        public Color _OponentColor = Color.white;
        /// <summary>
        /// Hue target for the opponent in SetSelectorColor; the player branches pass the default of
        /// 0.
        /// </summary>
        public float _OpponentHue = 0.77f;
        public float _AnimationTime = 0.7f;

        /// <summary>
        /// Snaps to the side's colour and position without animation.
        /// </summary>
        public void InitTurn(bool player)
        {
            if (player) {
                SetSelectorColor (_PlayerColor);
                _SelectorSymbol.transform.localPosition = _PlayerPosition.localPosition;
            } else {
                SetSelectorColor (_OponentColor,0,_OpponentHue);
                _SelectorSymbol.transform.localPosition = _OponentPosition.localPosition;
            }
            SetTurn (player);
        }

        /// <summary>
        /// The active side's image fades to 0.35 and its thumbnail to 1, while the inactive side's
        /// image fades to 0 and its thumbnail to 0.5, all over 0.5 s.
        /// </summary>
        void SetTurn(bool player)
        {
            if(player){
                _ImagePlayer.DOFade(0.35f,0.5f);
                _ImageOponent.DOFade(0,0.5f);
                _ImageThumbnailPlayer.DOFade(1,0.5f);
                _ImageThumbnailOponent.DOFade(0.5f,0.5f);
            }else{
                _ImagePlayer.DOFade(0f,0.5f);
                _ImageThumbnailPlayer.DOFade(0.5f,0.5f);
                _ImageThumbnailOponent.DOFade(1,0.5f);
                _ImageOponent.DOFade(0.35f,0.5f);
            }
        }
        /// <summary>
        /// Tints every MonoGraphic under the selector. One carrying a DynamicMaterial gets a
        /// material colour tween if it is first in the list (i == 0), otherwise a hue tween toward
        /// hue. One without a DynamicMaterial gets its own colour tween. The default animationTime
        /// of 0 gives zero-length tweens.
        /// </summary>
        void SetSelectorColor(Color color, float animationTime = 0, float hue = 0)
        {
            var graphiccolors =  _SelectorSymbol.GetComponentsInChildren<Assets.External_Assets.DORDELIX.MonoGraphic>();
            int i = 0;
            foreach (var item in graphiccolors) {
                if (item.GetComponent<DynamicMaterial> ()) {
                    var mat = item.GetComponent<DynamicMaterial> ();
                    if(i>0){
                            DOTween.To (() => mat._Hue,x =>mat.SetHue(x),hue,animationTime);
                    }else{
                        mat.DOColor (color,animationTime);
                    }
                } else {
                    item.DOColor (color,animationTime);
                }
                i++;
            }
        }

    
        public void PlayerTurnChage(bool player)
        {
            if (player) {
                SetSelectorColor (_PlayerColor,_AnimationTime);
                // Only X is tweened, so the selector keeps its Y and Z.
                _SelectorSymbol.transform.DOLocalMoveX (_PlayerPosition.localPosition.x, _AnimationTime);
            } else {
                SetSelectorColor (_OponentColor,_AnimationTime,_OpponentHue);
                _SelectorSymbol.transform.DOLocalMoveX (_OponentPosition.localPosition.x, _AnimationTime);
            }
            SetTurn (player);
        }

        /// <summary>
        /// Acts only when the type changes; it is the player's turn when the new type equals
        /// m_playerType.
        /// </summary>
        public override void Select( int type )
        {
            if (m_selectedType != type) {

                m_selectedType = type;
                PlayerTurnChage(m_selectedType == m_playerType );
            }

        }
        /// <summary>
        /// A circle leaves the view unrotated with the player colour. Any other symbol flips it
        /// 180° around Y, applies the opponent colour and hue, and stores the reversed symbol as
        /// m_playerType for Select to compare against.
        /// </summary>
        public override void SetPlayerSymbol( int type )
        {
            m_playerType = type;

            if (type == Tile.TYPE_CIRCLE) {
                transform.localEulerAngles = Vector3.zero;
                SetSelectorColor (_PlayerColor);
            } else {
                SetSelectorColor (_OponentColor,0,_OpponentHue);
                transform.localEulerAngles = new Vector3 (0,180,0);
                m_playerType = BoardHelper.ReverseSymbol (type);
         

            }
        }
        /// <summary>
        /// Applies the symbol first, then snaps to the starting turn.
        /// </summary>
        public override void SetPlayerSymbol( int type, bool initTrun )
        {
            SetPlayerSymbol (type);
            InitTurn (initTrun);
        }

       
    }
}
