/*
 * Lays out a 2D chess board as a grid of UI cells that fill a RectTransform, places and tweens
 * piece objects over those cells, and turns screen clicks into a selected column and row. Init
 * must run first, because BuildTheGrid fills gridCells, and piece placement, Enable, Disable and
 * Clear all read that array. Move and select tweens set m_animating and clear it in their
 * OnComplete callbacks, so the owner can poll _Animating to wait for them. HarvestSelection writes
 * the clicked cell into m_selectionX and m_selectionY, and sets both to -1 when the click hits
 * nothing.
 */
using System;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.src.app.components;
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Main.GlowChess.src.ui
{
    public class GlowChessBoard2D:GlowChessBoard,IGlowChessBoard{

        /// <summary>
        /// Column of the last clicked cell, or -1 when the last raycast hit nothing; a hit on a
        /// collider without the GridCell tag leaves it as it was.
        /// </summary>
        protected int m_selectionX = -1;
        protected int m_selectionY = -1;

        /// <summary>
        /// True while a move or select tween runs; each tween sets it and clears it when it
        /// completes.
        /// </summary>
        protected bool m_animating ;

        public GameObject gridCellPrefab;
        public Transform gridCellContentParent;
        public RectTransform gridCellsRectTransform;
        public int m_numberOfRows;
        public int m_numberOfColumns;
        /// <summary>
        /// Indexed [column, row], matching the _X and _Y that BuildTheGrid stores on each cell.
        /// </summary>
        public ChessGridCell[,] gridCells;
        [Range(-500,500)]
        public float gridCellZPosition;

        public Sprite _GridBackground1;
        public Sprite _GridBackground2;
        /// <summary>
        /// Parent that DisplayPiece moves pieces under, keeping their world position.
        /// </summary>
        public Transform _TopCanvas;

        public int _SelectionX
        {
            get { return m_selectionX; }
        }

        public int _SelectionY
        {
            get { return m_selectionY; }
        }
        
        public bool _Animating
        {
            get { return m_animating; }
        }


        /// <summary>
        /// Rows and columns must be above zero, because BuildTheGrid divides the grid rect by them.
        /// </summary>
        public void Init(int numberOfRows, int numberOfColumns)
        {
            this.m_numberOfColumns = numberOfColumns;
            this.m_numberOfRows = numberOfRows;
            BuildTheGrid();
        }

        public void DisplayPiece(ChessPiece piece, float x, float y)
        {
            // x and y are truncated to ints, so 2.7 picks column 2.
            var cell = gridCells[(int)x, (int)y];

            piece.transform.SetParent(this._TopCanvas, worldPositionStays: true);
            
            // sizeDelta equals the cell's offsetMax minus offsetMin, which BuildTheGrid sets to
            // the cell size; a 100 by 80 cell gives scale 1 and scaleY 0.8, and the smaller value
            // is used on both axes so the piece fits the cell.
            float scale = cell
                              .GetComponent<RectTransform>().sizeDelta.x /100;
            
            float scaleY = cell
                               .GetComponent<RectTransform>().sizeDelta.y / 100;
            
            piece.transform.localScale = scale > scaleY ? new Vector3(scaleY, scaleY) : new Vector3(scale,scale);
            piece.transform.position = cell.transform.position;
            
            // Player and opponent pieces get two fixed tints.
            piece.SetColor(piece._IsPlayer ? ColorHelper.HexToColor("#F880FFFF") : ColorHelper.HexToColor("#FF7C7EFF"));
            
            piece.gameObject.Activate();
        }

        public void MovePiece(ChessPiece piece, float x, float y)
        {
            var cell = gridCells[(int) x, (int) y];
            
            m_animating = true;
            
            
            // Tweens in world space to the cell's position; _Animating stays true until the tween
            // completes.
            piece.transform.DOMove(cell.transform.position, _MoveAnimationTime).OnComplete(
                () => { m_animating = false; });
        }

        public void DisplayPossibleMove(ChessPiece piece, float x, float y)
        {
            piece.Display();
            
            // DisplayPiece sets the side's tint, so the half-transparent white below must come
            // after it to replace that tint.
            DisplayPiece(piece,x,y);
            
            var color = Color.white;
            color.a = .5f;
            
            piece.SetColor(color);
            piece.gameObject.SetActive(true);
        }

        public void MarkPieceForDeath(ChessPiece piece)
        {
        }

        public void UnMarkPieceForDeath(ChessPiece piece)
        {
        }

        public void SelectPiece(ChessPiece piece)
        {
            m_animating = true;
            // Raises the piece 15 local units; UnSelectPiece lowers it by the same amount, so the
            // two calls are meant to pair.
            piece.transform
                .DOLocalMoveY(piece.transform.localPosition.y +  15f,
                    _SelectAnimationTime).OnComplete(() =>
                {
                    m_animating = false;
                });
        }

        public void UnSelectPiece(ChessPiece piece,Action onCompleteAnimation)
        {
            m_animating = true;
            piece.transform
                .DOLocalMoveY(piece.transform.localPosition.y - 15,
                    _SelectAnimationTime).OnComplete(() =>
                {
                    // The flag is cleared before the callback runs, so onCompleteAnimation sees
                    // _Animating as false; the callback must not be null.
                    m_animating = false;
                    onCompleteAnimation.Invoke();
                });
        }

        public void CapturePiece(ChessPiece piece,int playerPieces,int oponentPieces)
        {
           // Only hides the piece; the counts are not used here.
           piece.gameObject.Deactivate();
        }

        public void CapturePiece(ChessPiece piece,GameScoreBoard scoreBoard)
        {
            var sprite = scoreBoard.GetSprite(piece._Type);
            // Flies to the score board's sprite for this piece type; the score is animated and the
            // piece returned to the pool only after it lands, so the piece must not be reused
            // before then.
            piece.transform
                .DOMove(sprite.transform.position,
                    _CaptureAnimationTime).OnComplete(() =>
                {
                    scoreBoard.AnimateLogScore(piece);
                    ChessPiecePoolScript._Instance.ReleaseChessPiece(piece);
                });
        }


        public void DisplayCapturedPiece(ChessPiece piece,int count)
        {
        }

        public void Clear()
        {
            ResetGameContents();
        }

        public void UncoverPiece(ChessPiece piece)
        {
            piece.Uncover();
        }

        private void BuildTheGrid()
        {
            Debug.Log("Setting up the Grid "+m_numberOfRows+"x"+m_numberOfColumns);
            // The grid rect is split evenly: a 600 by 480 rect with 6 columns and 8 rows gives 100
            // by 60 cells.
            Vector3 gridCellSize =
                new Vector2(gridCellsRectTransform.rect.width/m_numberOfColumns, gridCellsRectTransform.rect.height/m_numberOfRows);
            
            
            Vector3 gridCellPosition = Vector3.zero;
            gridCellPosition.z = gridCellZPosition;

            // Sized [columns, rows] to match the [x, y] indexing used everywhere else.
            gridCells = new ChessGridCell[m_numberOfColumns, m_numberOfRows];

            for (int i = 0; i < m_numberOfRows; i++)
            {
                for (int j = 0; j < m_numberOfColumns; j++)
                {
                    // Row-major index used only for the name: row 1, column 2 with 6 columns gives
                    // GridCell-8.
                    int index = i * m_numberOfColumns + j;
                  
                    var newGridCell = Instantiate(gridCellPrefab);

                    SetGridCellBackground(newGridCell,i,j);
                    
                    newGridCell.name = "GridCell-" + index;
                    newGridCell.transform.SetParent(gridCellsRectTransform);
                    newGridCell.transform.localScale = Vector3.one;
                    newGridCell.transform.localPosition = gridCellPosition;
                    // The 2D collider matches the cell size, so the point raycast in RayCast can
                    // hit any part of the cell.
                    newGridCell.GetComponent<BoxCollider2D>().size = gridCellSize;
                    

                    var rect = newGridCell.GetComponent<RectTransform>();
                    // Offsets are measured from the grid's centre: in a 600 by 480 rect with 100
                    // by 60 cells, column 2 row 1 gets offsetMin (-100, -180) and offsetMax (0,
                    // -120), so row 0 sits at the bottom.
                    float posX = -gridCellsRectTransform.rect.width / 2 + (gridCellSize.x) *j;
                    float posY = -gridCellsRectTransform.rect.height / 2 + (gridCellSize.y) *i;

                    rect.offsetMin = new Vector2(posX, posY);

                    posX = rect.offsetMin.x +(gridCellSize.x);
                    posY = rect.offsetMin.y + (gridCellSize.y);
                    
                    rect.offsetMax = new Vector2(posX, posY);
                    
                    var chessGridCell = newGridCell.GetComponent<ChessGridCell>();
                    chessGridCell._X = j;
                    chessGridCell._Y = i;
                    
                    // Stored by column, then row, so gridCells[x, y] is the cell at column x, row
                    // y.
                    gridCells[chessGridCell._X,chessGridCell._Y] = chessGridCell;
                }
            }
        }

        private void SetGridCellBackground(GameObject gridCell,int i,int j)
        {
            if (gridCell == null)
            {
                return;
            }

            // Alternates on the parity of row plus column: even sums get _GridBackground1 and odd
            // sums get _GridBackground2, which gives a checker pattern.
            if (i % 2 == 0)
            {
                gridCell.GetComponent<Image>().sprite = j%2 != 0 ? _GridBackground2 : _GridBackground1;
            }
            else
            {
                gridCell.GetComponent<Image>().sprite = j%2 != 0 ? _GridBackground1 : _GridBackground2;
            }
        }


        private void ResetGameContents()
        {
            foreach (var cell in gridCells)
            {
                if (cell != null)
                {
                    // DestroyImmediate removes each cell at once rather than at the end of the
                    // frame; gridCells still holds the destroyed references afterwards.
                    DestroyImmediate(cell.gameObject);
                }
            }
        }


        private void Update()
        {
        }

        public void HarvestSelection(Vector3 mousePosition)
        {
            this.RayCast(mousePosition);
        }

        public void Disable()
        {
            // With every cell collider off, RayCast misses the board unless something else on that
            // layer is hit, so HarvestSelection resets the selection to -1.
            foreach (var cell in gridCells)
            {
                cell.GetComponent<BoxCollider2D>().enabled = false;
            }
        }

        public void Enable()
        {
            
            foreach (var cell in gridCells)
            {
                cell.GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        void RayCast(Vector3 clickPosition)
        {
            // Converts the screen point to world space; with a zero direction, Physics2D.Raycast
            // acts as a point test on the Chessboard2D layer.
            var raycastPosition = Camera.main.ScreenToWorldPoint(clickPosition);

            RaycastHit2D raycastHit = Physics2D.Raycast(raycastPosition, Vector2.zero, 50f,
                LayerMask.GetMask("Chessboard2D"));
            var allHit = raycastHit.collider;
            if (allHit != null)
            {
                // Only colliders tagged GridCell change the selection; any other hit leaves the
                // previous values in place.
                if (allHit.tag == "GridCell")
                {
                    var cell = allHit.GetComponent<ChessGridCell>();
                  
                    m_selectionX = cell._X;
                    m_selectionY = cell._Y;
                }
                
            }
            else
            {
                m_selectionX = -1;
                m_selectionY = -1;
            }
        }
    }
}
