/*
 * Counts captured pieces by type and shows the counts on labels, which Update rewrites every
 * frame. CapturePiece counts at once. CapturePieceAnimated first moves the piece onto its type's
 * sprite over 1 second, then returns it to the pool and calls AnimateLogScore. AnimateLogScore
 * raises a "+" label over the matching count and adds the capture only when that rise ends. Clear
 * zeroes every count.
 */
using Assets.Main.GlowChess.src.game.Models;
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.GlowChess.src.ui
{
    public class GameScoreBoard : MonoBehaviour
    {

        public Text _PawnLabel;
        public Text _KnightLabel;
        public Text _BishopLabel;
        public Text _RookLabel;
        public Text _QueenLabel;
        public Text _KingLabel;
        public Text _PlusText;
        public int _PawnScore;
        public int _KnightScore;
        public int _BishopScore;
        public int _RookScore;
        public int _QueenScore;
        public int _KingScore;

        /// <summary>
        /// Indexed by (int)ChessPieceType, so the array order must match the enum's values.
        /// </summary>
        public Image[] _Sprites;

        void Start()
        {

        }

        public Image GetSprite(ChessPieceType type)
        {
            return _Sprites[(int)type];
        }

        public void SetColor(Color color)
        {
            System.Array.ForEach(_Sprites, x => x.color = color);
        }

        // Update is called once per frame
        void Update()
        {
            _PawnLabel.text = _PawnScore.ToString();
            _KnightLabel.text = _KnightScore.ToString();
            _BishopLabel.text = _BishopScore.ToString();
            _RookLabel.text = _RookScore.ToString();
            _QueenLabel.text = _QueenScore.ToString();
            _KingLabel.text = _KingScore.ToString();
        }

        public void Clear()
        {
            _PawnScore = _KnightScore = _BishopScore = _RookScore = _QueenScore = _KingScore = 0;
        }

        /// <summary>
        /// Sums all six counters, kings included.
        /// </summary>
        public int GetNumberOfCapturedPieces()
        {
            return _PawnScore + _KnightScore + _BishopScore + _RookScore + _QueenScore + _KingScore;
        }

        public void CapturePiece(ChessPiece piece)
        {
            LogScore(piece);
        }

        /// <summary>
        /// A piece type matching no case is not counted.
        /// </summary>
        void LogScore(ChessPiece piece)
        {
            switch (piece._Type)
            {
                case ChessPieceType.Pawn:
                    _PawnScore++;
                    break;
                case ChessPieceType.Kinght:
                    _KnightScore++;
                    break;
                case ChessPieceType.Bishop:
                    _BishopScore++;
                    break;
                case ChessPieceType.Rook:
                    _RookScore++;
                    break;
                case ChessPieceType.Queen:
                    _QueenScore++;
                    break;
                case ChessPieceType.King:
                    _KingScore++;
                    break;
            }
        }

        /// <summary>
        /// The plus text jumps to the matching label and rises 15 units over 0.5s, and the count
        /// increments only when the rise completes. The text fades over 0.8s and is then
        /// deactivated. Its colour is reset to white first, because the previous fade leaves it
        /// with zero alpha.
        /// </summary>
        public void AnimateLogScore(ChessPiece piece)
        {
            Text label = null;
            switch (piece._Type)
            {
                case ChessPieceType.Pawn:
                    label = _PawnLabel;
                    break;
                case ChessPieceType.Kinght:
                    label = _KnightLabel;
                    break;
                case ChessPieceType.Bishop:
                    label = _BishopLabel;
                    break;
                case ChessPieceType.Rook:
                    label = _RookLabel;
                    break;
                case ChessPieceType.Queen:
                    label = _QueenLabel;
                    break;
                case ChessPieceType.King:
                    label = _KingLabel;
                    break;
            }
            _PlusText.transform.localPosition = label.transform.localPosition;
            _PlusText.color = Color.white;
            _PlusText.gameObject.Activate();
            _PlusText.transform.DOLocalMoveY(_PlusText.transform.localPosition.y + 15, 0.5f)
                .OnComplete(() =>
                {
                    LogScore(piece);
                });
            _PlusText.DOFade(0, 0.8f).OnComplete(() => _PlusText.gameObject.Deactivate());
        }

        public void CapturePieceAnimated(ChessPiece piece)
        {
            var sprite = GetSprite(piece._Type);

            // The count appears about 1.5s after this call: 1s for the move, then 0.5s for the
            // plus-text rise.
            piece.transform.DOMove(sprite.transform.position, 1).OnComplete(() => {
                AnimateLogScore(piece);
                ChessPiecePoolScript._Instance.ReleaseChessPiece(piece);
            }); ;
        }
    }
}
