/*
 * Builds a 3D chess board of cell objects under _GamePlane, places and tweens pieces at tile
 * centres, lines captured pieces up beside the board, and turns screen clicks into a selected
 * column and row with a physics raycast from _3dCam. Init sets the tile size from the row and
 * column counts before drawing the cells, and every later position uses that size. m_cleanup holds
 * the objects the board creates; Clear destroys them, and Enable and Disable switch their
 * BoxColliders on and off. m_maxFigureWidth grows with each DisplayPiece and sets the spacing of
 * captured pieces, so the capture layout depends on pieces having been displayed first.
 */
using System;
using System.Collections.Generic;
using Assets.Main.GlowChess.src.game.Models;
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Main.GlowChess.src.ui
{
    public class GlowChessBoard3D : GlowChessBoard, IGlowChessBoard
    {
        
        /// <summary>
        /// Material that DisplayPiece and DisplayCapturedPiece give to player pieces; _OponentMat
        /// is used for the other side.
        /// </summary>
        public Material _PlayerMat;
        
        public Material _OponentMat;

        public Material _TransparentMat;
        public Material _Grid1Material;
        public Material _Grid2Material;
        public GameObject _GridCellPrefab;
        
        /// <summary>
        /// Camera that RayCast uses to turn screen points into rays; RayCast expects it to be
        /// assigned.
        /// </summary>
        public Camera _3dCam;

        public int _Rotation;
        public Quaternion _RotationQ;

        public Transform _GamePlane;
        /// <summary>
        /// Planes beside the board where captured pieces are lined up; their local x position also
        /// marks where a row of captured pieces wraps.
        /// </summary>
        public Transform _PlayerPlane;
        public Transform _OponentPlane;
        public Animator _Animator;




        protected bool m_animating;

        protected int m_selectionX = -1;
        protected int m_selectionY = -1;

        /// <summary>
        /// Tile size in _GamePlane local units; HandleSizeAndPositions replaces these defaults.
        /// </summary>
        protected float TILE_SIZE_X = 10f;
        protected float TILE_SIZE_Y = 10f;

        private void Awake()
        {
        }

        /// <summary>
        /// Every cell made by DrawChessboard and every line made by DrawLine, kept so Clear can
        /// destroy them and Enable and Disable can reach their colliders.
        /// </summary>
        protected readonly List<GameObject> m_cleanup = new List<GameObject> ();
        protected float m_scale;

        protected int m_numberOfColumns = 6;
        protected int m_numberOfRows = 6;
        /// <summary>
        /// Widest scaled piece shown so far; HandleSizeAndPositions resets it to 0, and it is used
        /// as the slot width for captured pieces.
        /// </summary>
        protected float m_maxFigureWidth;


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
        /// Order matters: tile sizes must be set before DrawChessboard positions the cells with
        /// them.
        /// </summary>
        public void Init(int numberOfRow,int numberOfColumns)
        {
            m_numberOfRows = numberOfRow;
            m_numberOfColumns = numberOfColumns;
            HandleSizeAndPositions(1);
            DrawChessboard();
        }

        private void HandleSizeAndPositions(float scale)
        {
            // Update scale
            var b = m_scale != scale;
            if (b)
            {
                m_scale = scale;
            }

            m_maxFigureWidth = 0;
            
            // The board spans 80 local units each way, so 6 columns give tiles of about 13.33 and
            // 8 rows give tiles of 10.
            TILE_SIZE_X = 80f / m_numberOfColumns;
            TILE_SIZE_Y = 80f / m_numberOfRows;
        }
        
        private void AdjustCamera()
        {
            if (_3dCam == null)
            {

                _3dCam = GameObject.Find("3DCamera").GetComponent<Camera>();
            }

            Log.Debug(UnityEngine.Screen.orientation);
           
            
            if(UnityEngine.Screen.orientation == ScreenOrientation.Portrait)
            {
                _3dCam.transform.position = new Vector3(59.6f,90.30f,-210.80f);
                
            }

            if (UnityEngine.Screen.orientation == ScreenOrientation.LandscapeLeft)
            {
                _3dCam.transform.position = new Vector3( 104.6f, 118.4f, -197.9f);
            }
            
        }

        public void DisplayPiece(ChessPiece piece, float x, float y)
        {
            // Places the piece at the tile centre: with 13.33 tiles, column 2 lands at 2 * 13.33 +
            // 6.67 = 33.33; the y argument becomes the local z.
            float xPieceMove = x * TILE_SIZE_X + TILE_SIZE_X / 2;
            float zPieceMove = y * TILE_SIZE_Y + TILE_SIZE_Y / 2;
            
            // Uniform scale from the smaller tile side, a tenth of it minus 0.1: tiles of 10 by
            // 13.33 give 0.9 and 1.23, so 0.9 is used.
            float scale = TILE_SIZE_X/10 -0.1f;
            float scaleY = TILE_SIZE_Y / 10 - 0.1f;
            piece.transform.localScale = scale > scaleY ? new Vector3(scaleY,scaleY,scaleY) : new Vector3(scale,scale,scale);
            // Parenting keeps the world position, so localPosition is set afterwards to place the
            // piece in board space.
            piece.transform.SetParent(_GamePlane);
            piece.transform.rotation = _GamePlane.rotation;
            piece.transform.localPosition = new Vector3(xPieceMove, 0, zPieceMove);

            piece.SetMaterial(piece._IsPlayer ? _PlayerMat : _OponentMat);
            
            piece.gameObject.Activate();

            // Keeps the largest width times scale seen so far, for the capture layout.
            m_maxFigureWidth = m_maxFigureWidth < piece.GetWidth() * piece.transform.localScale.z
                ? piece.GetWidth() * piece.transform.localScale.z
                : m_maxFigureWidth;
        }

        public void MovePiece(ChessPiece piece, float x, float y)
        {
            float xPieceMove = x * TILE_SIZE_X + TILE_SIZE_X / 2;
            float zPieceMove = y * TILE_SIZE_Y + TILE_SIZE_Y / 2;

            m_animating = true;
            // Tweens to the same tile centre DisplayPiece would compute; _Animating stays true
            // until the tween completes.
            piece.transform.DOLocalMove(new Vector3(xPieceMove, 0, zPieceMove), _MoveAnimationTime)
                .OnComplete(() => { m_animating = false; });
        }


        public void DisplayPossibleMove(ChessPiece piece, float x, float y)
        {
            // DisplayPiece sets the side's material, so the transparent material must be applied
            // after it.
            piece.Uncover();

            DisplayPiece(piece,x,y);
            
            piece.SetMaterial(_TransparentMat);
            
            piece.gameObject.SetActive(true);
        }


        public void MarkPieceForDeath(ChessPiece piece)
        {
            // Tilts the piece 35 degrees about local z; UnMarkPieceForDeath undoes exactly that,
            // so repeated marks without unmarks add up.
            piece.transform.localEulerAngles += new Vector3(0, 0, 35f);
        }

        public void UnMarkPieceForDeath(ChessPiece piece)
        {
            piece.transform.localEulerAngles -= new Vector3(0, 0, 35f);
        }
        
        public void SelectPiece(ChessPiece piece)
        {
            m_animating = true;
            // Lifts the piece 4 local units; UnSelectPiece lowers it by the same amount.
            piece.transform
                .DOLocalMove(piece.transform.localPosition + new Vector3(0, 4f, 0),
                    _SelectAnimationTime).OnComplete(() => { m_animating = false; });
        }

        public void UnSelectPiece(ChessPiece piece,Action onCompleteAnimation)
        {
            m_animating = true;
            piece.transform
                .DOLocalMove(piece.transform.localPosition - new Vector3(0, 4f, 0),
                    _SelectAnimationTime).OnComplete(() =>
                {
                    // Unlike the 2D board, the callback runs while _Animating is still true; it
                    // must not be null.
                    onCompleteAnimation.Invoke();
                    m_animating = false;
                });
        }

        public void CapturePiece(ChessPiece piece, int playerPieces,int oponentPieces)
        {
          
            Debug.Log(m_maxFigureWidth);
            // Slot offset is the count times the widest piece, shifted left by half the columns in
            // tiles; columns / 2 is integer division, so 7 columns shift by 3 tiles. With 6
            // columns of 13.33 and a width of 5, playerPieces 2 gives 10 - 40 = -30.
            float xPieceMove = (playerPieces) * m_maxFigureWidth - (m_numberOfColumns/2) * TILE_SIZE_X;
            float zPieceMove = (oponentPieces) * m_maxFigureWidth - (m_numberOfColumns/2) * TILE_SIZE_X;
            
            // When the next slot would pass the plane's local x, the offset wraps back by twice
            // that x, and the row moves by one piece width in z.
            bool isRearageX = xPieceMove + m_maxFigureWidth > _PlayerPlane.localPosition.x;
            bool isRearageZ = zPieceMove + m_maxFigureWidth > _OponentPlane.localPosition.x;
            
            xPieceMove = !isRearageX ? xPieceMove : xPieceMove + m_maxFigureWidth - (_PlayerPlane.localPosition.x*2);
            zPieceMove = !isRearageZ ? zPieceMove : zPieceMove + m_maxFigureWidth - (_OponentPlane.localPosition.x*2);
            Debug.Log(xPieceMove);
            
            // Player pieces go to _OponentPlane using the playerPieces offset and the others go to
            // _PlayerPlane using the oponentPieces offset; +3 nudges the row along, and the z
            // offsets put the two sides half a piece width on opposite sides.
            Vector3 offset = piece._IsPlayer
                ? _OponentPlane.localPosition + new Vector3(xPieceMove + 3, 0, -(m_maxFigureWidth/2) + (isRearageX ? m_maxFigureWidth : 0))
                : _PlayerPlane.localPosition + new Vector3(zPieceMove+3, 0, (m_maxFigureWidth/2) - (isRearageZ ? m_maxFigureWidth : 0));
            
            // There is no OnComplete here, so _Animating is not raised for capture moves.
            piece.transform.DOLocalMove(offset,_CaptureAnimationTime);
        }
        
        public void CapturePiece(ChessPiece piece, GameScoreBoard scoreBoard)
        {
            // The score log starts at once, without waiting for the 0.7 second move to finish.
            piece.transform.DOLocalMove(SetupPiecePoistion(piece, scoreBoard.GetNumberOfCapturedPieces()), 0.7f);
            
            scoreBoard.AnimateLogScore(piece);
        }
        /// <summary>
        /// Slot for the count-th captured piece, measured from the plane's half-extent. With a
        /// width of 5, an extent of 20 and a plane x of 30, count 4 gives 0, then 5 before the +3,
        /// so the offset is 8. Count 11 gives 35, which wraps to 35 + 5 - 60 = -20 (offset -17) and
        /// shifts z by one width.
        /// </summary>
        private Vector3 SetupPiecePoistion(ChessPiece piece,int count)
        {
            // Player pieces are placed on the opponent's plane, and opponent pieces on the
            // player's plane.
            var plane = piece._IsPlayer ? _OponentPlane : _PlayerPlane;
            float xPieceMove = (count) * m_maxFigureWidth;
            xPieceMove -= plane.GetComponent<MeshRenderer>().bounds.extents.x;
    
            bool isRearage = xPieceMove + m_maxFigureWidth > plane.localPosition.x;
            xPieceMove = !isRearage ?  xPieceMove+5 : xPieceMove + m_maxFigureWidth - (plane.localPosition.x*2);
            
            
            
            return plane.localPosition + (piece._IsPlayer
                ? new Vector3(xPieceMove+3, 0, -(m_maxFigureWidth/2) + (isRearage ? m_maxFigureWidth : 0))
                : new Vector3(xPieceMove+3, 0,  (m_maxFigureWidth/2) - (isRearage ? m_maxFigureWidth : 0)));
        }

        public void DisplayCapturedPiece(ChessPiece piece,int index)
        {
            // World rotation is set first; SetParent keeps it, which leaves the piece aligned with
            // the board.
            piece.transform.rotation = _GamePlane.rotation;
            piece.transform.SetParent(_GamePlane);
            // Placed directly at its slot, with no tween.
            piece.transform.localPosition = SetupPiecePoistion(piece,index);
            piece.SetMaterial(piece._IsPlayer ? _PlayerMat : _OponentMat);
            piece.gameObject.Activate();
            piece.Display();
        }

        public void Clear()
        {
            // Destroy removes the objects at the end of the frame; the list is emptied now so
            // later Enable or Disable calls do not reach the old objects.
            m_cleanup.ForEach(delete => Destroy(delete));
            m_cleanup.Clear();
        }

        public void UncoverPiece(ChessPiece piece)
        {
            piece.Uncover();
        }

        public void Disable()
        {
            foreach (var cell in m_cleanup)
            {
                // With the cell colliders off, RayCast misses the board, so the selection falls
                // back to -1.
                cell.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public void Enable()
        {
            foreach (var cell in m_cleanup)
            {
                cell.GetComponent<BoxCollider>().enabled = true;
            }
        }

        public void Update()
        {
        }

        public void HarvestSelection(Vector3 mousePosition)
        {
            this.RayCast(mousePosition);
        }

        void UpdateSelection()
        {
            if (!_3dCam)
            {
                return;
            }

            RaycastHit hit;

            if (Physics.Raycast(_3dCam.ScreenPointToRay(Input.mousePosition), out hit, 500,
                LayerMask.GetMask("ChessPlane")))
            {
                float hypotenuse = Mathf.Sqrt(Mathf.Pow(hit.point.y, 2) + Mathf.Pow(hit.point.z, 2));
                m_selectionX = (int) Mathf.Floor(hit.point.x / TILE_SIZE_Y);
                m_selectionY = (int) Mathf.Floor(hypotenuse / TILE_SIZE_X);
            }
            else
            {
                m_selectionX = -1;
                m_selectionY = -1;
            }

            Debug.Log("Selection  position = x:" + m_selectionX + " y:" + m_selectionY);
        }

        void RayCast(Vector3 clickPosition)
        {
            // Ray from _3dCam through the click point, tested up to 500 units against the
            // ChessPlane layer only.
            var raycastPosition = _3dCam.ScreenPointToRay(clickPosition);

           
            RaycastHit hit;
            Collider allHit = null;
          
            if (Physics.Raycast(raycastPosition, out hit, 500, LayerMask.GetMask("ChessPlane")))
            {
                allHit = hit.collider;
            }
            
            if (allHit != null)
            {
                // Only hits tagged GridCell change the selection; the cell's _X is its column and
                // _Y its row, as set by DrawChessboard.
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

            Debug.Log("Selection  position = x:" + m_selectionX + " y:" + m_selectionY);
        }

        protected void DrawChessboard()
        {
            // Cell scale in x and z is a tenth of the tile size (8 / columns against 80 /
            // columns); y scale is 0.
            var scale = new Vector3((8f / m_numberOfColumns), 0, (8f / m_numberOfRows));
            for (int i = 0; i < m_numberOfRows; i++)
            {
                for (int j = 0; j < m_numberOfColumns; j++)
                {
                    var gridCell = Instantiate(_GridCellPrefab);
                    gridCell.transform.localScale = scale;

                    gridCell.transform.SetParent(_GamePlane);

                    // Cells sit at tile centres at height -1, below the pieces at height 0.
                    gridCell.transform.localPosition = new Vector3(j * TILE_SIZE_X + TILE_SIZE_X / 2, -1,
                        i * TILE_SIZE_Y + TILE_SIZE_Y / 2);

                    gridCell.transform.localEulerAngles = Vector3.zero;

                    // An even row plus column gets _Grid1Material and an odd one gets
                    // _Grid2Material.
                    SetGridCellBackground(gridCell, i, j);

                    var chessGridCell = gridCell.GetComponent<ChessGridCell>();
                    chessGridCell._X = j;
                    chessGridCell._Y = i;

                    m_cleanup.Add(gridCell);
                }
            }
        }
        
        private void SetGridCellBackground(GameObject gridCell,int i,int j)
        {
            if (gridCell == null)
            {
                return;
            }

            if (i % 2 == 0)
            {
                gridCell.GetComponent<MeshRenderer>().material = j%2 != 0 ? _Grid2Material : _Grid1Material;
            }
            else
            {
                gridCell.GetComponent<MeshRenderer>().material = j%2 != 0 ? _Grid1Material : _Grid2Material;
            }
        }

        protected void DrawLine(Vector3 start, Vector3 end, Color color, int layer = 0)
        {
            // Each line gets its own new Material and goes into m_cleanup, so Clear destroys it
            // along with the cells.
            GameObject myLine = new GameObject();
            myLine.layer = layer;
           
            myLine.transform.SetParent(_GamePlane);
            myLine.transform.position = start;
            myLine.AddComponent<LineRenderer>();
            LineRenderer lr = myLine.GetComponent<LineRenderer>();

            lr.material = new Material(Shader.Find("Particles/Alpha Blended Premultiply"));
            lr.startColor = color;
            lr.endColor = color;
            lr.startWidth = 1f;
            lr.endWidth = 1f;
            lr.SetPosition(0, start);
            lr.SetPosition(1, end);

            
            m_cleanup.Add(myLine);
        }
    }
}
