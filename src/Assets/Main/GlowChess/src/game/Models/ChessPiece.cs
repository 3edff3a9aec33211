/*
 * Base for a board piece shown either in 2D or in 3D. Each piece starts hidden under a capsule
 * object and counts as uncovered once that capsule is inactive; the subclasses swap the capsule
 * for the piece's own renderer when it is displayed. SetPiece in the subclasses fills the height
 * and width fields.
 */
using System;
using Assets.Main.Common.src.GameModels;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.GlowChess.src.ui;
using Nordedor.Framework.Utils;
using UnityEngine;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.GlowChess.src.game.Models
{
    public abstract partial class ChessPiece : MonoBehaviour
    {
        public int _Id;
        public String _Name;
        public ChessPieceType _Type;
        public GameObject _Capsule;
        public Vector2 _Position;
        public abstract ScreenMode _ScreenMode { get; }
        protected float m_height; 
        protected float m_width;
        protected bool m_isPlayer;

        /// <summary>
        /// Virtual so the 3D piece can react when its side is set.
        /// </summary>
        public virtual bool _IsPlayer {
            get { return m_isPlayer; } 
            set { m_isPlayer = value; } 
        }

        public float GetHeight() {
            return m_height;
        }

        public float GetWidth()
        {
            return m_width;
        }

        public abstract void ResetPiece();

        public bool Uncovered() {
            return !_Capsule.gameObject.activeSelf;
        }

        public abstract void SetPiece(ChessPieceType type, GameObject model);

       
        public abstract void Uncover();
        
        public abstract void Display();

        public abstract void SetMaterial(Material material);
        public abstract void SetColor(Color color);
        public abstract ChessPiece SwitchScreenMode();
    }
}
