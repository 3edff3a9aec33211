/*
 * Runs an on-boarding tutorial on a 3x3 board, made of screens for steps zero to five. Each screen
 * clears the board, lays out fixed pieces taken from the shared piece pool, sets the caption and
 * hint text, and tweens a tap icon toward where the user should tap. Next and Previous move the
 * _Step counter and call the matching EnableStep method. Update reads board taps and, depending on
 * _Step, either uncovers a piece or runs a select-then-move flow that uses MovesHelper for legal
 * moves. _BoardPieces, _PossibleMoves, _PiecesMarkedForDeath and _SelectedPiece are the shared
 * state, and pool pieces are returned through ClearBoard, CapturePiece or ClearPossibleMoves. Skip
 * ends the tutorial, saves that it should not trigger again and raises FINISHED_TUTORIAL_SIGNAL.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.GlowChess.src.game;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.TicTacToeGlow.src.app.model;
using DG.Tweening;
using strange.extensions.signal.impl;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;
using UnityEngine.UI;
using Nordedor.Framework.Utils.Extensions;
namespace Assets.Main.GlowChess.src.ui
{
    public partial class OnBoardingTurotialScript:MonoBehaviour {
        /// <summary>
        /// Raised by Skip once the tutorial is hidden and the game state saved, so listeners can
        /// carry on.
        /// </summary>
        public Signal FINISHED_TUTORIAL_SIGNAL = new Signal ();
        public GlowChessBoard2D _TutorialBoard;
        /// <summary>
        /// Tutorial board contents, indexed [x, y] and rebuilt as 3x3 on each enable; CreatePice
        /// and MovePiece set a piece's cell here together with its _Position.
        /// </summary>
        public ChessPiece[,] _BoardPieces;
        public GameObject _CaptureGraphic;
        public GameObject _SummaryPanel;
        /// <summary>
        /// -1 is the introduction built by EnableStepZero, and value n shows the screen of the step
        /// method one higher. For example, 0 is the uncovering screen (EnableStepOne) and 4 is the
        /// summary (EnableStepFive). Update decides how to handle taps from this value.
        /// </summary>
        public int _Step;
        public Image _TapIcon;
        public Text _HintText;
        public Text _CaptionText;
        public Button _NextButton;
        public Button _PreviousButton;
        public Text _FinishButtonText;

        /// <summary>
        /// Pool pieces used as move markers for the selected piece, never stored in _BoardPieces;
        /// they go back to the pool in ClearBoard or ClearPossibleMoves.
        /// </summary>
        public List<ChessPiece> _PossibleMoves;
        /// <summary>
        /// Opponent pieces highlighted as capturable by the current selection, kept so
        /// ClearPossibleMoves can unmark them.
        /// </summary>
        public List<ChessPiece> _PiecesMarkedForDeath;
        public ChessPiece _SelectedPiece;

        /// <summary>
        /// The lists are created only here, and OnEnable just clears them, so OnEnable relies on
        /// Awake having run first.
        /// </summary>
        void Awake()
        {
            _PossibleMoves = new List<ChessPiece> ();
            _PiecesMarkedForDeath = new List<ChessPiece> ();
        }

        void OnEnable()
        {
            _PossibleMoves.Clear ();
            _PiecesMarkedForDeath.Clear ();
            // A fresh array drops references left over from a previous run; ClearBoard walks its
            // dimensions, so it must exist before any screen is built.
            _BoardPieces = new ChessPiece[3, 3];
            _TutorialBoard.Init (3,3);
            // Step zero is built only after the coroutine's 0.1 s delay, so until then _Step keeps
            // whatever value it had.
            StartCoroutine (OnBoarding ());
            _TapIcon.transform.position = _BaseTapPosition;

        }

        IEnumerator OnBoarding()
        {
            yield return new WaitForSeconds (0.1f);
            // Starting at -1 means the first Next call lands on 0, the uncovering screen.
            _Step = -1;
            EnableStepZero ();

        }
        /// <summary>
        /// Returns board pieces and move markers to the pool and drops the selection; each
        /// EnableStep method calls it first so layouts never stack on each other.
        /// </summary>
        public void ClearBoard()
        {
            // Both dimensions are 3, so all nine cells are visited.
            for (int i = 0; i < _BoardPieces.GetLongLength(0); i++) {
                for (int j = 0; j < _BoardPieces.GetLongLength(1); j++) {
                    if (_BoardPieces [i, j] != null) {
                        ChessPiecePoolScript._Instance.ReleaseChessPiece (_BoardPieces[i,j]);
                        // Nulling the cell keeps a released piece from being released a second
                        // time on a later call.
                        _BoardPieces [i, j] = null;
                    }
                }
            }
            foreach (var p in _PossibleMoves) {
                ChessPiecePoolScript._Instance.ReleaseChessPiece (p);
            }
            _PossibleMoves.Clear ();
            _SelectedPiece = null;

        }

        /// <summary>
        /// Introduction screen: a few player and opponent pieces, the finish label set to "Skip",
        /// and the tap icon sent to the Next button, since Update ignores board taps when _Step is
        /// -1.
        /// </summary>
        void EnableStepZero()
        {
            ClearBoard();
            ResetTap ();
            _FinishButtonText.text = "Skip";
            _HintText.gameObject.Activate ();
            _CaptureGraphic.Deactivate ();
            _SummaryPanel.Deactivate ();
            _TutorialBoard.gameObject.Activate ();
            _HintText.gameObject.Activate ();
            var p0 = CreatePice (0, 0, true, ChessPieceType.Pawn);
            p0.Display ();
            // p1 and the pawn at (2,2) get no Display() call, unlike the other pieces on this
            // screen.
            var p1 = CreatePice (0, 1, false, ChessPieceType.Pawn); 
            p0 = CreatePice (1, 1, true, ChessPieceType.King);
            p0.Display ();
            p0 = CreatePice (1, 2, false, ChessPieceType.Kinght);
            p0.Display ();
            CreatePice (2, 2, false, ChessPieceType.Pawn);
            _CaptionText.text = "Instroduction";
            _HintText.text = "This is a chess like game. The goal is to clear the board of oponent pieces. Unlike chess You don`t see your playing pieces until you uncover them and you don`t know if it`ll be on your side or oponent`s. Each turn you can either uncover a new piece or move one of your uncovered pieces.";
            _NextButton.gameObject.Activate ();
            var pos = _NextButton.transform.position;
            // The icon tweens over 1.5 s to the button's x and y, with z held at 166, the depth
            // every tap target here uses.
            _TapIcon.transform.DOMove (new Vector3 (pos.x, pos.y, 166), 1.5f);
        }

        /// <summary>
        /// Uncovering screen (_Step 0): all nine cells are filled and none gets Display(); Update
        /// calls Uncover() on the tapped cell. Ownership is fixed by this layout, with player
        /// pieces at (0,0), (0,2) and (1,1) and opponent pieces in the other six cells.
        /// </summary>
        void EnableStepOne()
        {
            
            ClearBoard();
            ResetTap ();
            CreatePice (0, 0, true, ChessPieceType.Pawn); 
            CreatePice (0, 1, false, ChessPieceType.Pawn); 
            CreatePice (0, 2, true, ChessPieceType.Pawn); 
            CreatePice (1, 0, false, ChessPieceType.Pawn); 
            CreatePice (1, 1, true, ChessPieceType.Pawn); 
            CreatePice (1, 2, false, ChessPieceType.Pawn); 
            CreatePice (2, 0, false, ChessPieceType.Pawn); 
            CreatePice (2, 1, false, ChessPieceType.Pawn); 
            CreatePice (2, 2, false, ChessPieceType.Pawn); 
            _CaptionText.text = "Step 1 - Uncovering board";
            _HintText.text = "The board is filled with covered pieces.\nIn order to play, tap on board to uncover piece. The piece can belong to you or your oponent the chance is 50:50.\n Try it on the board!";
            // The icon points at the centre cell, which holds a player piece.
            var pos = _BoardPieces [1, 1].transform.position;
            _TapIcon.transform.DOMove (new Vector3 (pos.x, pos.y, 166), 1.5f);
        }

        /// <summary>
        /// Movement screen (_Step 1): one player pawn at the centre of an otherwise empty board, so
        /// any move lands on an empty cell.
        /// </summary>
        void EnableStepTwo()
        {
            ClearBoard();
            ResetTap ();
            _CaptureGraphic.Deactivate ();
            _TutorialBoard.gameObject.Activate ();
            _CaptionText.text = "Step 2 - Movement";
            _HintText.text = "Pieces can move one space to any straight direction (LEFT, RIGHT, UP, DOWN).\n Tap to select the piece and all posibble moves will display, then tap on the space you wish to move and move the piece.\n Try it on the board!";
            var pice = CreatePice (1, 1, true, ChessPieceType.Pawn);
            pice.Display ();
            var pos = _BoardPieces [1, 1].transform.position;
            _TapIcon.transform.DOMove (new Vector3 (pos.x, pos.y, 166), 1.5f);

        }

        /// <summary>
        /// Piece-ranking screen (_Step 2): hides the board, shows _CaptureGraphic and re-shows Next
        /// at once, because Update ignores taps on this step.
        /// </summary>
        void EnableStepThree()
        {
            ClearBoard();
            ResetTap ();
            _CaptionText.text = "Step 3 - Pieces";
            _HintText.text = "There are 6 types of game pieces. Color of the piece on board indicates the player.\n Each piece has power from 1 to 6 and it can capture pieces with same or lower power.\n BUT Pawn is special, pawn can captrue the king and king cant capture pawn!";

            _CaptureGraphic.Activate ();
            _TutorialBoard.gameObject.Deactivate ();
            _NextButton.gameObject.Activate ();

        }

        /// <summary>
        /// Capture screen (_Step 3): a player queen at the centre with an opponent piece in each of
        /// the four orthogonally adjacent cells, so every straight neighbour is a capture target.
        /// </summary>
        void EnableStepFour()
        {

            ClearBoard();
            ResetTap ();
            _CaptureGraphic.Deactivate ();
            _SummaryPanel.Deactivate ();
            _TutorialBoard.gameObject.Activate ();
            _HintText.gameObject.Activate ();
            _CaptionText.text = "Step 4 - Capturing Pieces";
            _HintText.text = "You can capture optonent pieces on board by moving to theirs spot on the board.\n Click to select piece and capture oponent piece.\n Try it on the board!";
            var piece = CreatePice (1, 1, true, ChessPieceType.Queen);
            piece.Display ();
            var pos = piece.transform.position;
            var p2 = CreatePice(0, 1, false, ChessPieceType.Pawn);
            p2.Display ();
            var p3 = CreatePice (2, 1, false, ChessPieceType.Kinght);
            p3.Display ();
            var p4 = CreatePice (1, 0, false, ChessPieceType.Bishop);
            p4.Display ();
            var p5 = CreatePice (1, 2, false, ChessPieceType.Rook);
            p5.Display ();
            _FinishButtonText.text = "Skip Tutorial!";
            _TapIcon.transform.DOMove (new Vector3 (pos.x, pos.y, 166), 1.5f);

        }

        /// <summary>
        /// Summary (_Step 4): board and hint hidden, capture graphic and summary panel shown. Next
        /// stays hidden because Next deactivated it and nothing here turns it back on.
        /// </summary>
        void EnableStepFive()
        {
            ClearBoard();
            ResetTap ();
            _CaptureGraphic.Activate ();
            _SummaryPanel.Activate ();
            _TutorialBoard.gameObject.Deactivate ();
            _HintText.gameObject.Deactivate ();
            _CaptionText.text = "Step 5 - Summary";
            _FinishButtonText.text = "Finish!";


        }
        /// <summary>
        /// Snaps the tap icon back to its base position and shows it again, undoing a hide done in
        /// Update on an earlier screen.
        /// </summary>
        void ResetTap()
        {
            _TapIcon.transform.position=_BaseTapPosition;
            _TapIcon.gameObject.Activate ();
        }

        /// <summary>
        /// For each target cell from MovesHelper, takes a pool marker of the selected piece's type
        /// and shows it there. If the cell holds a piece of the other side, that piece is also
        /// marked for capture. Example: with the queen at (1,1) on the capture screen, any of
        /// (0,1), (2,1), (1,0) and (1,2) returned as a move is marked.
        /// </summary>
        void SelectPiece( ChessPiece piece)
        {
            _SelectedPiece = piece;
            _TutorialBoard.SelectPiece (piece);
            // ToList evaluates the move sequence once for the loop below.
            var moves = MovesHelper.GetPossibleMoves(piece, _BoardPieces).ToList();

            foreach (var v in moves) {
                // Move coordinates are cast to int before indexing the board.
                var otherPiece = _BoardPieces [(int)v.x, (int)v.y];
                ChessPiece p = ChessPiecePoolScript._Instance.GetChessPiece (piece._Type, ScreenMode.TwoD);
                _PossibleMoves.Add (p);
                _TutorialBoard.DisplayPossibleMove (p, v.x, v.y);
                if (otherPiece != null && piece._IsPlayer!=otherPiece._IsPlayer) {
                    _TutorialBoard.MarkPieceForDeath (otherPiece);
                    _PiecesMarkedForDeath.Add (otherPiece);
                }
            }
        }

        /// <summary>
        /// The board gets ClearPossibleMoves as a callback, so markers and highlights are cleared
        /// when the board calls it, while _SelectedPiece is cleared right away.
        /// </summary>
        void UnselectPiece()
        {
            if (_SelectedPiece != null) {
                _TutorialBoard.UnSelectPiece (_SelectedPiece, ClearPossibleMoves);
            }
            _SelectedPiece = null;
        }

        /// <summary>
        /// Precondition: _SelectedPiece is set and (x, y) is one of its moves, both checked by
        /// Update before calling.
        /// </summary>
        void MoveSelectedPiece( int x, int y)
        {
            MovePiece (_SelectedPiece,x,y);

            _SelectedPiece = null;
            ClearPossibleMoves ();
        }

        /// <summary>
        /// Vacates the old cell first, then lets CapturePiece release any piece in the target cell.
        /// After that it stores the piece in the target cell and updates _Position before the board
        /// animates it, which keeps _BoardPieces and _Position in step.
        /// </summary>
        void MovePiece(ChessPiece piece, int x, int y)
        {

            _BoardPieces [(int)piece._Position.x, (int)piece._Position.y] = null;
            if (_BoardPieces [x,y] != null) {
                CapturePiece(x,y);
            }
            _BoardPieces [x, y] = piece;
            piece._Position = new Vector2 (x, y);

            _TutorialBoard.MovePiece(piece,x,y);

        }

        /// <summary>
        /// Called by MovePiece only when the target cell is occupied; the captured piece leaves the
        /// array and returns to the pool.
        /// </summary>
        void CapturePiece(int x, int y)
        {
            Log.Debug ("Capture " + x + " " + y);
            var other = _BoardPieces [x, y];
            _BoardPieces [x, y] = null;
            ChessPiecePoolScript._Instance.ReleaseChessPiece (other);
        }
        /// <summary>
        /// Returns every marker to the pool and unmarks every highlighted piece, then empties both
        /// lists so the next selection starts clean.
        /// </summary>
        void ClearPossibleMoves()
        {
            _PossibleMoves.ForEach (ChessPiecePoolScript._Instance.ReleaseChessPiece);
            _PiecesMarkedForDeath.ForEach (x =>_TutorialBoard.UnMarkPieceForDeath (x));
            _PiecesMarkedForDeath.Clear ();
            _PossibleMoves.Clear ();
        }
        /// <summary>
        /// Advances _Step and builds the matching screen. Next is hidden every time and is shown
        /// again either by the screen itself or by Update after the user acts. Past 4 no branch
        /// matches, so only the buttons change.
        /// </summary>
        public void Next()
        {
            _Step++;
            _NextButton.gameObject.Deactivate ();

			_PreviousButton.gameObject.Activate ();
            // Separate ifs are enough because no screen method changes _Step, so at most one
            // branch runs.
            if (_Step == 0) {
                EnableStepOne ();
            }
            if (_Step == 1) {

                EnableStepTwo ();
            }
            if (_Step == 2) {

                EnableStepThree ();
            }
            if (_Step == 3) {
                EnableStepFour ();
            }
            if (_Step == 4) {
                EnableStepFive ();
            }
        }

        /// <summary>
        /// Steps back and rebuilds that screen; landing on -1 restores the introduction and hides
        /// Previous. No branch handles 4, since going back always ends at 3 or lower.
        /// </summary>
        public void Previous()
        {
            _Step--;
            _NextButton.gameObject.Deactivate ();

            if (_Step == -1) {
                _PreviousButton.gameObject.Deactivate ();
                EnableStepZero();
            }
            if (_Step == 0) {
                EnableStepOne ();
            }
            if (_Step == 1) {
				
                EnableStepTwo ();
            }
            if (_Step == 2) {
				
                EnableStepThree ();
            }
            if (_Step == 3) {
                EnableStepFour ();
            }
        }
        /// <summary>
        /// Sets the persisted trigger flag to false before Save, so listeners of the signal see it
        /// already stored.
        /// </summary>
        public void Skip()
        {
            GameModel.Instance._GameState._GlowChessState._TriggerOnBoardingTutorial=false;
            ClearBoard ();
            _TutorialBoard.Clear ();
            gameObject.Deactivate ();
            GameModel.Instance.Save ();
      		FINISHED_TUTORIAL_SIGNAL.Dispatch ();

		}

        /// <summary>
        /// Takes a pool piece of the given type, sets its side, records it in _BoardPieces and
        /// _Position at (x, y), and has the board show it there. Callers decide whether to call
        /// Display(). A piece already in the cell is overwritten, not released, so callers use this
        /// right after ClearBoard.
        /// </summary>
        ChessPiece CreatePice (int x, int y, bool player, ChessPieceType type = ChessPieceType.Pawn)
        {
            var pice = ChessPiecePoolScript._Instance.GetChessPiece (type, ScreenMode.TwoD);
            pice._IsPlayer = player;
            _BoardPieces [x, y] = pice;
            pice._Position = new Vector2 (x, y);
            _TutorialBoard.DisplayPiece (pice, x, y);
            return pice;

        }
        /// <summary>
        /// On a left-button press the board turns the mouse position into _SelectionX and
        /// _SelectionY, with -1 meaning no cell was hit. On _Step 0 the tapped piece is uncovered
        /// and Next is shown. On _Step 1 and 3, tapping your own piece selects it, or unselects if
        /// a piece is already selected. Tapping any other cell moves the selection there when the
        /// move is legal, and otherwise unselects.
        /// </summary>
        void Update()
        {
            if (Input.GetMouseButtonDown (0)) {
                _TutorialBoard.HarvestSelection (Input.mousePosition);
                Log.Debug ("Selection x:" + _TutorialBoard._SelectionX + " y:" + _TutorialBoard._SelectionY);
                if (_Step == 0) {
                    if (_TutorialBoard._SelectionX != -1 && _TutorialBoard._SelectionY != -1) {
                        // Every cell is filled on the uncovering screen, so this cell is never
                        // null.
                        _BoardPieces [_TutorialBoard._SelectionX, _TutorialBoard._SelectionY].Uncover ();
                        _TapIcon.gameObject.Deactivate ();
                        _NextButton.gameObject.Activate ();
                    }
                }
                if (_Step == 1 || _Step == 3) {
                    if (_TutorialBoard._SelectionX != -1 && _TutorialBoard._SelectionY != -1) {
                    
                        if (_BoardPieces [_TutorialBoard._SelectionX, _TutorialBoard._SelectionY] != null) {
                            // While a piece is selected, tapping any of your own pieces only
                            // unselects; choosing a different piece takes a second tap.
                            if (_BoardPieces [_TutorialBoard._SelectionX, _TutorialBoard._SelectionY]._IsPlayer==true) {
                                if (_SelectedPiece == null) {
                                    
                                        _TapIcon.gameObject.Deactivate ();
                                        
                                    SelectPiece (_BoardPieces [_TutorialBoard._SelectionX, _TutorialBoard._SelectionY]);
                                    // Next appears on the first selection, so the user can go on
                                    // without finishing a move.
                                    _NextButton.gameObject.Activate ();
                                } else {
                                    UnselectPiece ();
                                }
                            } else {
                                // Legal moves are recomputed with MovesHelper because
                                // _PossibleMoves holds marker pieces, not coordinates.
                                if( _SelectedPiece != null && MovesHelper.GetPossibleMoves( _SelectedPiece, _BoardPieces).Any(x=>x.x==_TutorialBoard._SelectionX && x.y==_TutorialBoard._SelectionY) )
                                {
                                    MoveSelectedPiece (_TutorialBoard._SelectionX, _TutorialBoard._SelectionY);

                                }else{
                                    UnselectPiece();
                                }

                            }
                        } else {
                            if( _SelectedPiece != null && MovesHelper.GetPossibleMoves( _SelectedPiece, _BoardPieces).Any(x=>x.x==_TutorialBoard._SelectionX && x.y==_TutorialBoard._SelectionY) )
                            {
                                MoveSelectedPiece (_TutorialBoard._SelectionX, _TutorialBoard._SelectionY);

                            }else{
                                UnselectPiece();
                            }
                        }
                    }
                }
            }
        }
    }
}
