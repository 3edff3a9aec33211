/*
 * 2D piece drawn as a UI Image built from a prefab, revealed with a short growing flare before the
 * image replaces the capsule. It can hand its position, side and visibility over to a pooled 3D
 * piece of the same type.
 */
using Assets.Main.Common.src.GameModels;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.GlowChess.src.ui;
using DG.Tweening;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.GlowChess.src.game.Models
{
    public class ChessPiece2D : ChessPiece

    {
        public Image m_Image;
        public Image _Flare;
        public override ScreenMode _ScreenMode
        {
            get { return ScreenMode.TwoD; }
        }

        /// <summary>
        /// Back to the covered state at the world origin: image hidden, capsule shown.
        /// </summary>
        public override void ResetPiece()
        {
            transform.position = Vector3.zero;
            m_Image.gameObject.Deactivate();
            _Capsule.gameObject.Activate();
        }

        public override void SetPiece(ChessPieceType type, GameObject model)
        {

            // instantiate a piece from one of the available prefabs
            GameObject pieceRenderer = Instantiate(model);

            // The copy stays hidden until Display, and its size delta gives the height and width
            // kept by the base class.
            pieceRenderer.gameObject.SetActive(false);
            pieceRenderer.layer = LayerMask.NameToLayer(Constants.CHESS_PLAIN_LAYER);
            pieceRenderer.transform.SetParent(transform);
            m_Image = pieceRenderer .GetComponent<Image>();
            m_height = m_Image.rectTransform.sizeDelta.y;
            m_width = m_Image.rectTransform.sizeDelta.x;
            pieceRenderer.transform.localPosition = new Vector3(0, 0, 0);

          
            Debug.Log(m_height);
            _Type = type;
        }

        public override void Uncover()
        {
            // Only a covered piece flares: the flare scales from 0.1 to full size over half a
            // second, and Display runs when that tween completes, hiding the capsule and flare and
            // showing the image.
            if (!Uncovered()) {
                _Flare.transform.localScale = new Vector3(0.1f, 0.1f);
                _Flare.gameObject.Activate();
                _Flare.transform.DOScale(new Vector3(1f, 1f), 0.5f).OnComplete(Display);
            }
        }

        public override void Display()
        {
            _Capsule.Deactivate();
            m_Image.gameObject.Activate();
            _Flare.gameObject.Deactivate();
        }

       

        public override void SetMaterial(Material material)
        {
            // The image also takes the material's color, so its tint follows the material.
            m_Image.material = material;
            m_Image.color = material.color;
        }

        public override void SetColor(Color color)
        {
            m_Image.color = color;
        }

        public override ChessPiece SwitchScreenMode()
        {
            // Returns null and leaves this piece in place when the pool gives no 3D piece;
            // otherwise this piece goes back to the pool and the caller must use the returned one.
            ChessPiece newChessPiece = ChessPiecePoolScript._Instance.GetChessPiece(_Type, ScreenMode.ThreeD);
            if (newChessPiece != null) {
                newChessPiece._Position = _Position;
                newChessPiece._IsPlayer = _IsPlayer;
                if (Uncovered()) {
                    newChessPiece.Display();
                }
                ChessPiecePoolScript._Instance.ReleaseChessPiece(this);
                
                return newChessPiece;

            }
            
            return null;
        }

      
    }
}
