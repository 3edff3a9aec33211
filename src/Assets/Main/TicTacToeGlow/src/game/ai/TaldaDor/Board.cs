/*
 * Holds the grid of Tile objects plus two lists kept alongside it: emptyTiles, the tiles whose
 * Empty is true, and activeTiles, the empty tiles within two steps of a placed figure in any
 * Direction. Replace changes tiles in place and grows the active set. SetTile swaps in new Tile
 * objects and keeps both lists pointing at the object stored in the grid. Clone and ReplaceCopy
 * build independent boards through SetTile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
	internal class Board
	{

		public delegate bool BoolDelegate(Tile tile);

		public Board(int width, int height)
		{
			this.Width = width;
			this.Height = height;

			board = new Tile[Width, Height];

			for (int i = 0; i < width; i++)
			{
				for (int j = 0; j < height; j++)
				{
					board[i, j] = new Tile(i, j, Figure.empty);
				}
			}

			activeTiles = new List<Tile>();
			emptyTiles = new List<Tile>();
			foreach (var tile in board)
			{
				emptyTiles.Add(tile);
			}
		}


		public Board(int width, int height, System.Collections.Generic.List<Tile> inactiveTiles)
		{
			this.Width = width;
			this.Height = height;

			board = new Tile[Width, Height];

			for (int i = 0; i < width; i++)
			{
				for (int j = 0; j < height; j++)
				{
					// Each cell scans the whole inactiveTiles list by position, so setup costs
					// width × height × list length.
					if(inactiveTiles.Exists(s => s.Position.X == i && s.Position.Y == j))
					{
						board[i, j] = new Tile(i, j, Figure.inactive);
					}
					else
					{
						board[i, j] = new Tile(i, j, Figure.empty);
					}
				}
			}

			activeTiles = new List<Tile>();
			emptyTiles = new List<Tile>();
			foreach (var tile in board)
			{
				if (tile.Empty)
				{
					emptyTiles.Add(tile);
				}
			}
		}

		public int Width
		{
			get;
			private set;
		}
		public int Height
		{
			get;
			private set;
		}

		public void Replace(int x, int y, Figure figure)
		{
			Tile tile = board[x, y];
			tile.SetType(figure);

			if (figure != Figure.empty)
			{
				emptyTiles.Remove(tile);
				activeTiles.Remove(tile);
			}
			Vector2 p;
			// Offsets −2 to 2 along each Direction reach both ways along every line. Offset 0 is
			// the tile itself and is skipped. Only in-bounds, empty, not-yet-listed tiles are
			// added.
			for (int i = -2; i < 3; i++)
			{
				foreach (Direction d in Enum.GetValues(typeof(Direction)))
				{
					p = tile.Position + i * (Vector2)d;

					if (i != 0 && Vector2.IsInside(p, Width, Height) && !activeTiles.Contains(this[p]) && this[p].Empty)
					{
						activeTiles.Add(this[p]);
					}
				}
			}
		}

		public void Replace(Tile tile)
		{
			Replace(tile.X, tile.Y, tile.Type);
		}


		public Board ReplaceCopy(int x, int y, Figure figure)
		{
			Board result = this.Clone();
			// Goes through SetTile rather than Replace, so the copy's active set is not grown
			// around the new tile.
			result.SetTile(new Tile(x, y, figure));
			return result;
		}

		public Board ReplaceCopy(Tile tile)
		{
			return ReplaceCopy(tile.X, tile.Y, tile.Type);
		}

		public Board Clone()
		{
			// A fresh board starts fully empty; SetTile then swaps in each cloned tile and drops
			// the non-empty ones from the copy's emptyTiles.
			Board result = new Board(Width, Height);
			for (int i = 0; i < Width; i++)
			{
				for (int j = 0; j < Height; j++)
				{
					result.SetTile(board[i, j].Clone());
				}
			}
			// Active tiles are looked up again by position so the copy's list holds the copy's own
			// Tile objects.
			foreach (var tile in activeTiles)
			{
				result.activeTiles.Add(result[tile.Position]);
			}
			return result;
		}

		public List<Tile> GetTiles(BoolDelegate function)
		{
			List<Tile> result = new List<Tile>();
			for (int i = 0; i < Width; i++)
			{
				for (int j = 0; j < Height; j++)
				{
					if (function(board[i, j]))
					{
						result.Add(board[i, j]);
					}
				}
			}
			return result;
		}

		public List<Tile> GetTiles()
		{
			List<Tile> result = new List<Tile>();
			for (int i = 0; i < Width; i++)
			{
				for (int j = 0; j < Height; j++)
				{
					result.Add(board[i, j]);
				}
			}
			return result;
		}

		public List<Tile> GetEmptyTiles()
		{

			List<Tile> result = new List<Tile>();
			foreach (var tile in emptyTiles)
			{
				result.Add(tile);
			}

			return result;
		}

		public List<Tile> GetActiveTiles()
		{
			// Returns the live list, so a caller's changes alter the board's candidates;
			// GetEmptyTiles returns a copy instead.
			return activeTiles;
		}



		private void SetTile(Tile tile)
		{
			// The lookups through this[...] read the old tile, so these steps must run before the
			// grid slot is overwritten at the end.
			emptyTiles.Remove(this[tile.Position]);
			if (tile.Empty)
			{
				emptyTiles.Add(tile);
			}

			if (activeTiles.Contains(this[tile.Position]))
			{
				activeTiles.Remove(this[tile.Position]);
				if (tile.Empty)
				{
					activeTiles.Add(tile);
				}
			}

			board[tile.X, tile.Y] = tile;
		}


		public Tile this[int i, int j]
		{
			get { return board[i, j]; }
		}

		public Tile this[Vector2 vect]
		{
			get { return board[vect.X, vect.Y]; }
		}
		public override string ToString()
		{
			string result = string.Empty;
			result += "  ";
			for (int i = 0; i < Width; i++)
			{
				result += i.ToString();
			}
			result += "\n";
			result += " ";
			for (int i = 0; i < Width + 2; i++)
			{
				result += "*";
			}
			result += "\n";
			for (int i = 0; i < Height; i++)
			{
				result += i.ToString();
				result += "*";
				for (int j = 0; j < Width; j++)
				{
					// Columns are x and rows are y, so the grid is indexed [j, i].
					result += board[j, i];
				}
				result += "*";
				result += "\n";
			}
			result += " ";

			for (int i = 0; i < Width + 2; i++)
			{
				result += "*";
			}
			return result;
		}
		private Tile[,] board;

		private List<Tile> activeTiles;
		private List<Tile> emptyTiles;
	}
}
