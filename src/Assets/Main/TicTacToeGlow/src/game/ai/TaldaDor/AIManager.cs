/*
 * Owns one AI engine, chosen by a difficulty number from 0 to 7, and keeps the authoritative
 * history of both sides' moves plus the inactive tiles. Each live turn goes through GetBestMove or
 * GetFirstBestMove, which play moves straight onto the engine's board and append them to the
 * history. Any other change (added moves, added inactive tiles, undo) discards the engine and
 * rebuilds it from that history in RecalculateAi. CanWin and Tie leave the engine alone and
 * rebuild a separate grid from the same history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    /// <summary>
    /// Class used to mange AIs.
    /// </summary>
    class AIManager  
    {
        /// <summary>
        /// Move history of both sides in play order; it is the only source RecalculateAi uses to
        /// rebuild the engine, so it must stay in step with every move the engine has seen.
        /// </summary>
        private List<Tile> moves;
        private int difficulty;
        /// <summary>
        /// Scratch grid that every CanWin call rebuilds from scratch.
        /// </summary>
        private SmartTile[,] grid;
        private List<Tile> inactiveTiles;
        /// <summary>
        /// Engine for the chosen difficulty; RecalculateAi replaces it whole rather than editing
        /// it.
        /// </summary>
        private IAIEngine ai;

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int SymbolsToWin { get; private set; }
        /// <summary>
        /// Tell AI to calculate the moves.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        /// <param name="difficulty">0-7</param>
        public AIManager(int width, int height, int symbolsToWin, int difficulty)
        {
            this.difficulty = difficulty;
            this.Width = width;
            this.Height = height;
            this.SymbolsToWin = symbolsToWin;
            // A difficulty outside 0-7 matches none of these checks and leaves ai null.
            if(difficulty==0)
                ai = new AIUltraEasy(width, height,symbolsToWin);
            if (difficulty == 1)
                ai = new AIEasy(width, height, symbolsToWin);
            if (difficulty == 2)
                ai = new AIEasyMedium(width, height, symbolsToWin);
            if (difficulty == 3)
                ai = new AIMedium(width, height, symbolsToWin);
            if (difficulty == 4)
                ai = new AIMediumHard(width, height, symbolsToWin);
            if (difficulty == 5)
                ai = new AIHard(width, height, symbolsToWin);
            if (difficulty == 6)
                ai = new AIHardcore(width, height, symbolsToWin);
            if (difficulty == 7)
                ai = new AINightmare(width, height, symbolsToWin);
            
            AiRandomizer.Instance();
            moves = new List<Tile>();
            inactiveTiles = new List<Tile>();
        }

        /// <summary>
        /// Tell AI to calculate the moves.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        /// <param name="difficulty">0-7</param>
        public AIManager(int width, int height, int symbolsToWin, int difficulty, List<Tile> inactiveTiles)
        {
            // The caller's list is handed to the engine constructor first and then replaced below
            // by a list of clones, so later edits by the caller do not reach the manager's copy. A
            // null list becomes empty here, and the engine base also accepts null.
            this.inactiveTiles = inactiveTiles;
            this.difficulty = difficulty;
            this.Width = width;
            this.Height = height;
            this.SymbolsToWin = symbolsToWin;
            if (difficulty == 0)
                ai = new AIUltraEasy(width, height, symbolsToWin, inactiveTiles);
            if (difficulty == 1)
                ai = new AIEasy(width, height, symbolsToWin, inactiveTiles);
            if (difficulty == 2)
                ai = new AIEasyMedium(width, height, symbolsToWin, inactiveTiles);
            if (difficulty == 3)
                ai = new AIMedium(width, height, symbolsToWin, inactiveTiles);
            if (difficulty == 4)
                ai = new AIMediumHard(width, height, symbolsToWin, inactiveTiles);
            if (difficulty == 5)
                ai = new AIHard(width, height, symbolsToWin, inactiveTiles);
            if (difficulty == 6)
                ai = new AIHardcore(width, height, symbolsToWin, inactiveTiles);
            if (difficulty == 7)
                ai = new AINightmare(width, height, symbolsToWin, inactiveTiles);

            AiRandomizer.Instance();
            moves = new List<Tile>();
            this.inactiveTiles = new List<Tile>();
            if (inactiveTiles != null)
            {
                foreach (var t in inactiveTiles)
                {
                    this.inactiveTiles.Add(t.Clone());
                }
            }
        }

        /// <summary>
        /// Add player moves.
        /// </summary>
        /// <param name="tiles"></param>
        public void AddMoves(List<Tile> tiles)
        {
            // Each tile is cloned, and tiles that moves.Contains already reports are skipped; the
            // engine is then rebuilt once for the whole batch.
            foreach (var tile in tiles)
            {
                Tile m = tile.Clone();
                if(!moves.Contains(m))
                    moves.Add(m);
            }
            //calculate complexity of tiles
            RecalculateAi(moves, Width, Height, SymbolsToWin,inactiveTiles);
        }

        /// <summary>
        /// Add inactive tiles.
        /// </summary>
        /// <param name="tiles">List of inactive tiles</param>
        public void AddInactiveTiles(List<Tile> tiles)
        {
            // Null adds nothing and leaves the engine untouched.
            if (tiles == null)
                return;
            foreach (var tile in tiles)
                inactiveTiles.Add(tile.Clone());
            RecalculateAi(moves, Width, Height, SymbolsToWin, inactiveTiles);
        }

        /// <summary>
        /// Calculate best move (used for moves that are already calculated with).
        /// </summary>
        /// <param name="_moves"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        private void RecalculateAi(List<Tile> _moves,int width,int height,int symbolsToWin, List<Tile> _inactiveTiles)
        {
            // Each branch builds a new LineBoard from the full move list and inactive tiles, sets
            // counter to the number of moves, and calls UpdateProb once per AI-owned move. For
            // example, 5 recorded moves of which 2 are AI give counter 5 and two UpdateProb calls.
            // Difficulty 7 only gets the rebuilt board.
            if (difficulty == 0)
            {
                ai = new AIUltraEasy(LineBoard.MoveListToLineBoard(_moves, width, height, symbolsToWin, _inactiveTiles), width, height, symbolsToWin);
                (ai as AIUltraEasy).counter = _moves.Count;
                foreach (var t in _moves.Where(x => x.Type == Figure.AI))
                    (ai as AIUltraEasy).UpdateProb();
            }
            if (difficulty == 1)
            {
                ai = new AIEasy(LineBoard.MoveListToLineBoard(_moves, width, height, symbolsToWin, _inactiveTiles), width, height, symbolsToWin);
                (ai as AIEasy).counter = _moves.Count;
                foreach (var t in _moves.Where(x => x.Type == Figure.AI))
                    (ai as AIEasy).UpdateProb();
            }
            if (difficulty == 2)
            {
                ai = new AIEasyMedium(LineBoard.MoveListToLineBoard(_moves, width, height, symbolsToWin,_inactiveTiles), width, height, symbolsToWin);
                (ai as AIEasyMedium).counter = _moves.Count;
                foreach (var t in _moves.Where(x => x.Type == Figure.AI))
                    (ai as AIEasyMedium).UpdateProb();
            }
            if (difficulty == 3)
            {
                ai = new AIMedium(LineBoard.MoveListToLineBoard(_moves, width, height, symbolsToWin, _inactiveTiles), width, height, symbolsToWin);
                (ai as AIMedium).counter = _moves.Count;
                foreach (var t in _moves.Where(x => x.Type == Figure.AI))
                    (ai as AIMedium).UpdateProb();
            }
            if (difficulty == 4)
            {
                ai = new AIMediumHard(LineBoard.MoveListToLineBoard(_moves, width, height, symbolsToWin, _inactiveTiles), width, height, symbolsToWin);
                (ai as AIMediumHard).counter = _moves.Count;
                foreach (var t in _moves.Where(x => x.Type == Figure.AI))
                    (ai as AIMediumHard).UpdateProb();
            }
            if (difficulty == 5)
            {
                ai = new AIHard(LineBoard.MoveListToLineBoard(_moves, width, height, symbolsToWin, _inactiveTiles), width, height, symbolsToWin);
                (ai as AIHard).counter = _moves.Count;
                foreach (var t in _moves.Where(x => x.Type == Figure.AI))
                    (ai as AIHard).UpdateProb();
            }
            if (difficulty == 6)
            {
                ai = new AIHardcore(LineBoard.MoveListToLineBoard(_moves, width, height, symbolsToWin, _inactiveTiles), width, height, symbolsToWin);
               (ai as AIHardcore).counter = _moves.Count;
                foreach (var t in _moves.Where(x => x.Type == Figure.AI))
                    (ai as AIHardcore).UpdateProb();
            }
            if (difficulty == 7)
            {
                ai = new AINightmare(LineBoard.MoveListToLineBoard(_moves, width, height, symbolsToWin, _inactiveTiles), width, height, symbolsToWin);

                
            }

            
        }

        /// <summary>
        /// Add single inactive tile.
        /// </summary>
        /// <param name="X">pos X</param>
        /// <param name="Y">pos Y</param>
        public void AddInactiveTile(int X, int Y)
        {
            // Recorded with Figure.inactive, then the engine is rebuilt so that its board includes
            // the tile.
            inactiveTiles.Add(new Tile(X, Y, Figure.inactive));
            RecalculateAi(moves, Width, Height, SymbolsToWin, inactiveTiles);
        }

        /// <summary>
        /// Calculate best move
        /// </summary>
        /// <param name="pos">Position of last player move</param>
        /// <returns></returns>
        public Vector2 GetBestMove(Vector2 pos)
        {
            // The player move must be recorded and played before the engine is asked, and the
            // engine's answer is played back and recorded too, so board and history stay in step
            // for the next turn or rebuild.
            moves.Add(new Tile(pos.X,pos.Y,Figure.player));
            ai.Play(pos, Figure.player);
            var v = ai.GetBestMove();
            ai.Play(v, Figure.AI);
            moves.Add(new Tile(v.X, v.Y, Figure.AI));
            return v;
        }

        /// <summary>
        /// Opening move for when the AI starts: nothing is recorded for the player, only the
        /// engine's own move.
        /// </summary>
        public Vector2 GetFirstBestMove()
        {
            var v = ai.GetFirstBestMove();
            ai.Play(v, Figure.AI);
            moves.Add(new Tile(v.X, v.Y, Figure.AI));
            return v;
        }

        /// <summary>
        /// Undo a move.
        /// </summary>
        /// <param name="tile">Tile that should be deleted.</param>
        public void Undo( Tile tile)
        {
            // Matches on position only, whatever the figure, and removes at most one tile per
            // call; if nothing matches, history and engine stay as they are.
            Tile result = moves.FirstOrDefault(x => x.Position.X == tile.X && x.Position.Y == tile.Y);
            if (result!=null)
            {
                moves.Remove(result);
                // The engine is rebuilt from the shortened history instead of being edited in
                // place.
                RecalculateAi(moves, Width, Height, SymbolsToWin, inactiveTiles);
            }
        }

        /// <summary>
        /// Check if figure (sybol) can win, check all moves
        /// </summary>
        /// <param name="fig">symbol</param>
        /// <returns>true if can win</returns>
        public bool CanWin( Figure fig)
        {
            // Every tile starts as the figure being tested, then recorded moves and inactive tiles
            // overwrite their spots, so the grid shows the board as if fig had filled every free
            // tile.
            grid = new SmartTile[Width, Height];//create empty bord
            for (int y = 0; y < Width; y++)
            {
                for (int x = 0; x < Height; x++)
                {
                    grid[y, x] = new SmartTile(y, x, fig);
                }
            }
            //add moves to it
            foreach(var tile in moves)
            {
                grid[tile.X, tile.Y].SetType(tile.Type);
            }
            foreach (var tile in inactiveTiles)
            {
                grid[tile.X, tile.Y].SetType(Figure.inactive);
            }
            //check if the winning figure = figure that we search for
            BoardState state = LineBoard.GridToLineBoard(grid, SymbolsToWin).State;
            // Returns true only when the filled grid is a win for the same figure that filled the
            // free tiles; for example, on 3x3 needing 3, a row already holding one player symbol
            // can never become an AI row.
            if (state == BoardState.AIWin && fig == Figure.AI)
                return true;
            if (state == BoardState.playerWin && fig == Figure.player)
                return true;
            // Only reached when fig cannot win; logs the grid before returning false.
            Log.Debug(grid.ToString());
            return false;
        }

        /// <summary>
        /// Check if AI move is tie (no one can win)
        /// </summary>
        /// <returns></returns>
        public bool Tie()
        {
            // A tie here means neither side could win even if it took every free tile.
            return !CanWin(Figure.AI) && !CanWin(Figure.player);
        }
      
        public InspectorHint GetInspector()
        {
            // Delegates to the current engine, so hints reflect the board as of the last move or
            // rebuild.
            return ai.GetInspector();
        }
    }
}
