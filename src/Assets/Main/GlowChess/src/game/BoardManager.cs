/*
 * All game state lives in m_pieces, indexed [x, y] (column, then row), and each screen change goes
 * through IGlowChessBoard. Init must run before anything else, because Restart and SwitchBoard
 * reuse the sizes, board, AI and setups it stores. Update alone drives play, one step per frame.
 * It waits while paused, while the board animates, or until an uncovered piece shows. EndGame only
 * stores the result, and a later Update dispatches it. Every piece, including move previews, comes
 * from ChessPiecePoolScript and goes back to it on Clear.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.GlowChess.src.game.AI;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.GlowChess.src.ui;
using Assets.Main.GlowChess.src.ui.Popup;
using Assets.Main.TicTacToeGlow.src.app.model;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.GlowChess.src.game
{
    /*
     * The chess game loop. Init deals the pieces of the two setups, covered, over random cells of the board; then
     * the sides take turns, the player first. A turn either uncovers a covered piece (of either side) or moves an
     * own uncovered piece one step (MovesHelper), capturing the uncovered opponent piece it lands on. The player's
     * taps come through the board (HarvestSelection): a tap selects an own piece and shows its moves, a tap on one
     * of them moves there. The opponent is the computer (IChessAi) or, without one, a second player on the same
     * device. A side that has lost all its pieces, or that has nothing to do on its turn, loses, and
     * GAME_OVER_LISTENER gets the result.
     */
    public class BoardManager : MonoBehaviour
    {
        /// <summary>
        /// Dispatched once per game, from Update, on the frame after EndGame stores the result.
        /// </summary>
        public Signal<GameOverDialogParams> GAME_OVER_LISTENER = new Signal<GameOverDialogParams>();

        // the opponent pieces the player captured, and the player's pieces the opponent captured
        public GameScoreBoard _PlayerScoreBoard;
        public GameScoreBoard _OponentScoreBoard;

        /// <summary>
        /// Seconds between the end of a turn and the computer's reply.
        /// </summary>
        public float _AiMoveDelay = 0.5f;

        private IGlowChessBoard m_board;
        private IChessAi m_ai;
        private int m_numberOfRows;
        private int m_numberOfColumns;
        private Dictionary<ChessPieceType, int> m_playerSetup;
        private Dictionary<ChessPieceType, int> m_oponentSetup;

        /// <summary>
        /// Null means an empty cell. The array is sized [columns, rows] to match the [x, y]
        /// indexing.
        /// </summary>
        private ChessPiece[,] m_pieces;
        /// <summary>
        /// The player's piece whose moves are currently previewed, or null.
        /// </summary>
        private ChessPiece m_selectedPiece;
        /// <summary>
        /// Blocks Update while set, so the next turn waits until the uncovered piece shows.
        /// </summary>
        private ChessPiece m_uncoveringPiece;
        /// <summary>
        /// Pooled preview pieces shown on the target cells of the selected piece.
        /// </summary>
        private readonly List<ChessPiece> m_possibleMoves = new List<ChessPiece>();
        /// <summary>
        /// Opponent pieces on those target cells, highlighted as capturable.
        /// </summary>
        private readonly List<ChessPiece> m_piecesMarkedForDeath = new List<ChessPiece>();

        private bool m_isPlayerTurn;
        private bool m_paused;
        /// <summary>
        /// Set by EndGame and cleared only by Init, so a finished board stays frozen until
        /// restarted.
        /// </summary>
        private bool m_gameOver;
        private int m_playerMoves;
        /// <summary>
        /// The Time.time at which the computer may take its turn.
        /// </summary>
        private float m_aiMoveTime;
        /// <summary>
        /// A result waiting to be dispatched by the next Update.
        /// </summary>
        private GameOverDialogParams m_result;

        public bool _IsPlayerTurn
        {
            get { return m_isPlayerTurn; }
        }

        /// <summary>
        /// Resets all turn state, clears both score boards, prepares the board and deals a fresh,
        /// randomly placed set of pieces. The player always moves first.
        /// </summary>
        public void Init(int numberOfRows, int numberOfColumns, IGlowChessBoard board, IChessAi ai,
            Dictionary<ChessPieceType, int> playerSetup, Dictionary<ChessPieceType, int> oponentSetup)
        {
            m_numberOfRows = numberOfRows;
            m_numberOfColumns = numberOfColumns;
            m_board = board;
            m_ai = ai;
            m_playerSetup = playerSetup;
            m_oponentSetup = oponentSetup;

            m_pieces = new ChessPiece[numberOfColumns, numberOfRows];
            m_selectedPiece = null;
            m_uncoveringPiece = null;
            m_isPlayerTurn = true;
            m_paused = false;
            m_gameOver = false;
            m_result = null;
            m_playerMoves = 0;
            _PlayerScoreBoard.Clear();
            _OponentScoreBoard.Clear();

            m_board.Init(numberOfRows, numberOfColumns);
            Deal();
        }

        /// <summary>
        /// Example: a 4x4 board with 3 player and 3 opponent pieces gives 6 piece cards plus 10
        /// null cards, so the deck holds 16. If the setups hold more pieces than there are cells,
        /// the cards left after the last cell are not placed.
        /// </summary>
        private void Deal()
        {
            // the pieces of both setups and, for the cells left over, empty places
            var deck = new List<KeyValuePair<ChessPieceType, bool>?>();
            foreach (var setup in m_playerSetup)
            {
                deck.AddRange(Enumerable.Repeat((KeyValuePair<ChessPieceType, bool>?) new KeyValuePair<ChessPieceType, bool>(setup.Key, true), setup.Value));
            }
            foreach (var setup in m_oponentSetup)
            {
                deck.AddRange(Enumerable.Repeat((KeyValuePair<ChessPieceType, bool>?) new KeyValuePair<ChessPieceType, bool>(setup.Key, false), setup.Value));
            }
            while (deck.Count < m_numberOfRows * m_numberOfColumns)
            {
                deck.Add(null);
            }

            // row by row, each cell gets a place drawn at random from the rest of the deck
            for (int y = 0; y < m_numberOfRows; y++)
            {
                for (int x = 0; x < m_numberOfColumns; x++)
                {
                    // Random.Range with ints excludes the upper bound, so the index always falls
                    // inside the shrinking deck.
                    int index = Random.Range(0, deck.Count);
                    var card = deck[index];
                    deck.RemoveAt(index);
                    if (card == null)
                    {
                        continue;
                    }

                    // The card's key is the piece type and its value tells whether the piece is
                    // the player's.
                    var piece = ChessPiecePoolScript._Instance.GetChessPiece(card.Value.Key);
                    piece._IsPlayer = card.Value.Value;
                    piece._Position = new Vector2(x, y);
                    m_pieces[x, y] = piece;
                    m_board.DisplayPiece(piece, x, y);
                }
            }
        }

        /// <summary>
        /// Disabling the board stops its input, and m_paused makes Update skip the turn logic.
        /// </summary>
        public void Pause()
        {
            m_paused = true;
            m_board.Disable();
        }

        public void Resume()
        {
            m_paused = false;
            m_board.Enable();
        }

        /// <summary>
        /// Clear runs first so the old pieces return to the pool before Init deals new ones.
        /// </summary>
        public void Restart()
        {
            Clear();
            Init(m_numberOfRows, m_numberOfColumns, m_board, m_ai, m_playerSetup, m_oponentSetup);
        }

        public void Clear()
        {
            ClearPossibleMoves();
            m_selectedPiece = null;
            m_uncoveringPiece = null;
            m_result = null;
            // The array is null before the first Init, so there is nothing to release then.
            if (m_pieces != null)
            {
                foreach (var piece in m_pieces)
                {
                    if (piece != null)
                    {
                        ChessPiecePoolScript._Instance.ReleaseChessPiece(piece);
                    }
                }
                m_pieces = new ChessPiece[m_numberOfColumns, m_numberOfRows];
            }
            _PlayerScoreBoard.Clear();
            _OponentScoreBoard.Clear();
            m_board.Clear();
        }

        /// <summary>
        /// Carries the current position onto another board view, such as the 3D or plain one. Any
        /// selection is dropped because its previews belong to the old board.
        /// </summary>
        public void SwitchBoard(IGlowChessBoard board)
        {
            ClearPossibleMoves();
            m_selectedPiece = null;
            m_board.Clear();
            m_board = board;
            m_board.Init(m_numberOfRows, m_numberOfColumns);
            for (int x = 0; x < m_numberOfColumns; x++)
            {
                for (int y = 0; y < m_numberOfRows; y++)
                {
                    if (m_pieces[x, y] != null)
                    {
                        // SwitchScreenMode returns the piece to use on the new board, and it
                        // replaces the old one in the grid.
                        m_pieces[x, y] = m_pieces[x, y].SwitchScreenMode();
                        m_board.DisplayPiece(m_pieces[x, y], x, y);
                    }
                }
            }
        }

        void Update()
        {
            // Nothing happens while a board animation runs, so input and the computer's turns wait
            // for it to finish.
            if (m_paused || m_board == null || m_board._Animating)
            {
                return;
            }

            // the turn after an uncovering starts once the piece shows
            if (m_uncoveringPiece != null)
            {
                if (!m_uncoveringPiece.Uncovered())
                {
                    return;
                }
                m_uncoveringPiece = null;
            }

            // The result is dispatched on a later frame than the one that ended the game, after
            // any uncovering has finished showing.
            if (m_result != null)
            {
                var result = m_result;
                m_result = null;
                GAME_OVER_LISTENER.Dispatch(result);
                return;
            }

            if (m_gameOver)
            {
                return;
            }

            // When the side to move has no turn left, the other side wins. On the player's turn,
            // !m_isPlayerTurn makes playerWin false.
            if (!CanPlay())
            {
                EndGame(!m_isPlayerTurn);
                return;
            }

            // Without an AI both sides play through taps. m_isPlayerTurn still alternates, so each
            // tap acts for the side whose turn it is.
            if (m_isPlayerTurn || m_ai == null)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    m_board.HarvestSelection(Input.mousePosition);
                    SelectCell(m_board._SelectionX, m_board._SelectionY);
                }
            }
            else if (Time.time >= m_aiMoveTime)
            {
                AiTurn();
            }
        }

        /// <summary>
        /// The board reports -1 coordinates for a tap off the board, and that only drops the
        /// selection.
        /// </summary>
        private void SelectCell(int x, int y)
        {
            if (x == -1 || y == -1)
            {
                UnselectPiece();
                return;
            }

            var piece = m_pieces[x, y];
            // While a piece is selected, a tap either makes a listed move or drops the selection.
            // Selecting another piece takes a second tap.
            if (m_selectedPiece != null)
            {
                // The legal moves are recomputed here rather than read from the previews, so the
                // move is checked against the current grid.
                if (MovesHelper.GetPossibleMoves(m_selectedPiece, m_pieces).Any(move => move.x == x && move.y == y))
                {
                    var selected = m_selectedPiece;
                    m_selectedPiece = null;
                    ClearPossibleMoves();
                    MovePiece(selected, x, y);
                    EndTurn();
                }
                else
                {
                    UnselectPiece();
                }
                return;
            }

            if (piece == null)
            {
                return;
            }

            // Uncovering a covered piece, of either side, uses up the turn. Tapping an uncovered
            // opposing piece with nothing selected does nothing.
            if (!piece.Uncovered())
            {
                UncoverPiece(piece);
                EndTurn();
            }
            else if (piece._IsPlayer == m_isPlayerTurn)
            {
                SelectPiece(piece);
            }
        }

        /// <summary>
        /// The computer either uncovers the piece it picked or moves it to the cell GetNextMove
        /// returns.
        /// </summary>
        private void AiTurn()
        {
            // When the AI finds no piece to play, the player wins.
            var piece = m_ai.GetNextPieceToMove(m_pieces);
            if (piece == null)
            {
                EndGame(true);
                return;
            }

            if (!piece.Uncovered())
            {
                UncoverPiece(piece);
            }
            else
            {
                var move = m_ai.GetNextMove(piece, m_pieces);
                MovePiece(piece, (int) move.x, (int) move.y);
            }
            EndTurn();
        }

        /// <summary>
        /// One pooled piece of the same type and side is shown on each target cell as a preview.
        /// Occupied targets are also marked for death.
        /// </summary>
        private void SelectPiece(ChessPiece piece)
        {
            m_selectedPiece = piece;
            m_board.SelectPiece(piece);
            foreach (var move in MovesHelper.GetPossibleMoves(piece, m_pieces))
            {
                var possibleMove = ChessPiecePoolScript._Instance.GetChessPiece(piece._Type);
                possibleMove._IsPlayer = piece._IsPlayer;
                m_possibleMoves.Add(possibleMove);
                m_board.DisplayPossibleMove(possibleMove, move.x, move.y);

                var target = m_pieces[(int) move.x, (int) move.y];
                if (target != null)
                {
                    m_board.MarkPieceForDeath(target);
                    m_piecesMarkedForDeath.Add(target);
                }
            }
        }

        private void UnselectPiece()
        {
            if (m_selectedPiece != null)
            {
                // ClearPossibleMoves is handed to the board as a callback, so the previews are
                // released when the board calls it.
                m_board.UnSelectPiece(m_selectedPiece, ClearPossibleMoves);
            }
            m_selectedPiece = null;
        }

        /// <summary>
        /// Preview pieces go back to the pool and highlighted targets are unmarked. Then both lists
        /// are emptied for the next selection.
        /// </summary>
        private void ClearPossibleMoves()
        {
            m_possibleMoves.ForEach(ChessPiecePoolScript._Instance.ReleaseChessPiece);
            m_piecesMarkedForDeath.ForEach(x => m_board.UnMarkPieceForDeath(x));
            m_possibleMoves.Clear();
            m_piecesMarkedForDeath.Clear();
        }

        private void UncoverPiece(ChessPiece piece)
        {
            m_uncoveringPiece = piece;
            m_board.UncoverPiece(piece);
        }

        /// <summary>
        /// The origin cell is emptied before the piece is placed, and a captured target is removed
        /// from the grid before its capture is shown.
        /// </summary>
        private void MovePiece(ChessPiece piece, int x, int y)
        {
            var target = m_pieces[x, y];
            m_pieces[(int) piece._Position.x, (int) piece._Position.y] = null;
            if (target != null)
            {
                m_pieces[x, y] = null;
                // A captured player piece goes to the opponent's score board, and a captured
                // opponent piece to the player's.
                m_board.CapturePiece(target, target._IsPlayer ? _OponentScoreBoard : _PlayerScoreBoard);
            }
            m_pieces[x, y] = piece;
            piece._Position = new Vector2(x, y);
            m_board.MovePiece(piece, x, y);
        }

        /// <summary>
        /// Only turns taken on the player's side add to the move count reported at game over.
        /// </summary>
        private void EndTurn()
        {
            if (m_isPlayerTurn)
            {
                m_playerMoves++;
            }

            var pieces = m_pieces.Cast<ChessPiece>().Where(x => x != null).ToList();
            // The player is checked first, so an empty board, where All is true for both checks,
            // counts as a player win.
            if (pieces.All(x => x._IsPlayer))
            {
                EndGame(true);
                return;
            }
            if (pieces.All(x => !x._IsPlayer))
            {
                EndGame(false);
                return;
            }

            // The AI delay is set on every switch, but Update reads it only on the computer's
            // turn.
            m_isPlayerTurn = !m_isPlayerTurn;
            m_aiMoveTime = Time.time + _AiMoveDelay;
        }

        // Uncovering any covered piece, or moving an own uncovered one, is a turn; a side with neither loses.
        private bool CanPlay()
        {
            foreach (var piece in m_pieces)
            {
                // A covered piece of either side keeps the game playable for whoever is to move.
                // Otherwise the mover needs an uncovered own piece with at least one move.
                if (piece != null && (!piece.Uncovered() || piece._IsPlayer == m_isPlayerTurn && MovesHelper.GetPossibleMoves(piece, m_pieces).Any()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the result and freezes turns. Update dispatches it later.
        /// </summary>
        private void EndGame(bool playerWin)
        {
            m_gameOver = true;
            // The win reward is read from the current level setup in the saved chess state, and a
            // loss rewards 0.
            m_result = new GameOverDialogParams
            {
                _PlayerWin = playerWin,
                _PlayerMoves = m_playerMoves,
                _WinScoreReward = playerWin ? GameModel.Instance._GameState._GlowChessState._GameLevelSetup._LevelDefinition._RewardForWin : 0
            };
        }
    }
}
