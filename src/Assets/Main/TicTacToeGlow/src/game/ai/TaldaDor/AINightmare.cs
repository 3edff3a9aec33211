/*
 * Picks a move by walking a fixed priority ladder over queries on its LineBoard game, returning
 * the first step that yields any tile. Winning comes before blocking the player's win. Critical
 * tiles and forks come next, then line-building moves that depend on SymbolsToWin, then neighbours
 * of the AI's own tiles, and finally any tile next to play. Ties between equal candidates are
 * broken with the list Random extension, so the same board can produce different moves. The
 * opening move is chosen separately by GetFirstBestMove from empty tiles near the centre.
 */
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
	internal class AINightmare : AIBase, IAIEngine
	{
		public AINightmare(int width, int height, int symbolsToWin)
			: base(width, height, symbolsToWin)
		{

		}

		public AINightmare(int width, int height, int symbolsToWin, System.Collections.Generic.List<Tile> inactiveTiles)
			: base(width, height, symbolsToWin, inactiveTiles)
		{

		}

		public AINightmare(LineBoard game, int width, int height, int symbolsToWin)
	        : base(game, width, height, symbolsToWin)
	    {
	    }

	    public Vector2 GetBestMove()
		{
			var result = this.game.GetWinning(Figure.AI);
			if (result.Count > 0)
			{
				return result.Random().Position;
			}
			result = this.game.GetWinning(Figure.player);
			if (result.Count > 0)
			{
				return result.Random().Position;
			}

			// Whichever side has the greater danger gets its critical tiles handled first; on a
			// tie the AI takes its own criticals before blocking the player's.
			if (this.game.PlayerDanger > this.game.AIDanger)
			{
				result = this.game.GetCritical(Figure.player, true);
				if (result.Count > 0)
				{
					return result.Random().Position;
				}
				result = this.game.GetCritical(Figure.AI);
				if (result.Count > 0)
				{
					return result.Random().Position;
				}
			}
			else
			{
				result = this.game.GetCritical(Figure.AI);
				if (result.Count > 0)
				{
					return result.Random().Position;
				}
				result = this.game.GetCritical(Figure.player, true);
				if (result.Count > 0)
				{
					return result.Random().Position;
				}
			}

			result = this.game.GetForks(Figure.AI);
			if (result.Count > 0)
			{
				return result.Random().Position;
			}


			result = this.game.GetForks(Figure.player);
			if (result.Count > 0)
			{
				return result.Random().Position;
			}

			if (this.SymbolsToWin == 6)
			{
				result = this.game.GetNOptimal(Figure.AI, 4);
				if (result.Count > 0)
				{
					return result.Random().Position;
				}
			}

			// The Count check keeps Max below from running on an empty sequence, where it would
			// throw.
			if (this.game.AILines.Count > 0)
			{
				// Random(50) is true for draws 0 to 50, which is 51 of 100.
				if (AiRandomizer.Random(50))
				{
					if (this.game.AILines.Max(l => l.LengthPossible) == 4)
					{
						return this.game.GetLongestTiles(Figure.AI).OrderByDescending(t => t.EvalFunction()).First().Position;
					}
				}
			}

			if (this.SymbolsToWin >= 5)
			{
				result = this.game.GetNOptimal(Figure.AI, 3);
				if (result.Count > 0)
				{
					return result.OrderByDescending(t => t.EvalFunction()).First().Position;
				}
			}
			if (this.SymbolsToWin >= 4)
			{
				result = this.game.GetNOptimal(Figure.AI, 2);
				if (result.Count > 0)
				{
					return result.Random().Position;
				}
			}



			result = this.game.GetNeighbors(Figure.AI);
			if (result.Count > 0)
			{
				return result.Random().Position;
			}

			return this.game.GetActiveTilesNeighbor().Random().Position;
		}

		public Vector2 GetFirstBestMove()
		{
			SmartTile best = null;
			if (Width > 5)
			{
				best = this.game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 1).ToList().Random();
			}
			// On boards wider than 9 this overwrites the radius-1 pick with one from radius 2; at
			// width 10 both branches run.
			if (Width > 9)
			{
				best = this.game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 2).ToList().Random();
			}
			// When width is 5 or less, or no empty tile lies in the radius (Random returns null on
			// an empty list), the empty tile nearest the centre is taken.
			return (best ?? this.game.GetEmptyTiles().OrderBy(t => t.DistFromCenter(Width, Height)).First()).Position;
		}

	}
}
