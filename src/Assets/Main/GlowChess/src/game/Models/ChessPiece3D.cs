/*
 * 3D piece drawn by a mesh instantiated from a prefab; uncovering shows the mesh at once with no
 * flare. Switching screen mode hands position, side and visibility to a pooled 2D piece and
 * returns this one to the pool.
 */
using Assets.Main.Common.src.GameModels;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.GlowChess.src.ui;
using DG.Tweening;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;

namespace Assets.Main.GlowChess.src.game.Models
{
    public class ChessPiece3D : ChessPiece

    {
        private MeshRenderer m_mesh;
        public override ScreenMode _ScreenMode
        {
            get { return ScreenMode.ThreeD; }
        }

        public override bool _IsPlayer
        {
            get { return m_isPlayer; }
            set
            {
                m_isPlayer = value;
                // Needs SetPiece to have set the mesh first. Each true assignment on a knight adds
                // 180 degrees about z, so two in a row bring it back to its first facing; false
                // leaves it unturned.
                if (value && _Type == ChessPieceType.Kinght)
                {
                    m_mesh.transform.localEulerAngles = m_mesh.transform.localEulerAngles + new Vector3(0,0,180);
                }
            }
        }

        public override void ResetPiece()
        {
            transform.position = Vector3.zero;
            _Capsule.gameObject.Activate();
            // The int overload of Random.Range excludes its maximum, so the capsule gets a
            // whole-degree turn from 0 to 359 about y.
            _Capsule.transform.localEulerAngles = new Vector3(0, Random.Range(0, 360));
            m_mesh.gameObject.Deactivate();
        }

        public override void SetPiece(ChessPieceType type, GameObject model)
        {
            // instantiate a piece from one of the available prefabs
            GameObject pieceRenderer = Instantiate(model);

            pieceRenderer.gameObject.SetActive(false);
            pieceRenderer.layer = LayerMask.NameToLayer(Constants.CHESS_LAYER);
            pieceRenderer.transform.SetParent(transform);
            pieceRenderer.transform.localScale = new Vector3(2, 2, 2);

            _Type = type;

            // Pieces are doubled in size except king and queen, which stay at scale 1.
            if (_Type == ChessPieceType.King || _Type == ChessPieceType.Queen)
            {
                pieceRenderer.transform.localScale = Vector3.one;
            }


            m_mesh = pieceRenderer.GetComponent<MeshRenderer>();

            // Renderer bounds are in world space and are read after the scale is set, so both
            // values include it; height is the half-height extent, width the full width.
            m_height = m_mesh.bounds.extents.y;
            m_width = 2f * m_mesh.bounds.extents.x;
                
                
                
            pieceRenderer.transform.localPosition = new Vector3(0, 0, 0);
            // This -90 degree turn about x comes after the size has been read.
            pieceRenderer.transform.localEulerAngles = new Vector3(-90, 0, 0);
            Debug.Log(m_height);
            
        }

        public override void SetColor(Color color)
        {
            m_mesh.material.color = color;
        }

        public override void Uncover()
        {
            Display();
        }

        public override void Display()
        {
            _Capsule.Deactivate();
            m_mesh.gameObject.Activate();
        }

        public override void SetMaterial(Material material)
        {
            m_mesh.material = material;
        }

        public override ChessPiece SwitchScreenMode()
        {
            // Returns null, with this piece kept, when the pool has no 2D piece of this type.
            ChessPiece newChessPiece = ChessPiecePoolScript._Instance.GetChessPiece(_Type, ScreenMode.TwoD);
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
