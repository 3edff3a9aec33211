/*
 * Variant of the probability AI with a single chance, FuckUpProb, used both to leave a player's
 * winning tile open and to leave a critical tile open; winning tiles are always blocked on boards
 * wider than 6. After each AI move the chance grows by step, capped at end, once counter passes
 * the width-based threshold. With 4 to win it jumps straight to end. SetupProps must be called to
 * initialise these values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
	public abstract class AIPropabilityHardBase : AIBase
	{
		protected float FuckUpProb;
		protected bool start;

		protected float step;

		protected float end;

		protected float critAIprob;

		public int counter;

	    public AIPropabilityHardBase(int width, int height, int symbolsToWin)
			: base(width, height, symbolsToWin)
		{
		}
		public AIPropabilityHardBase(int width, int height, int symbolsToWin, List<Tile> inactiveTiles)
			: base(width, height, symbolsToWin, inactiveTiles)
		{
		}
		public AIPropabilityHardBase(LineBoard game, int width, int height, int symbolsToWin)
			: base(game, width, height, symbolsToWin)
		{
		}

		public virtual void SetupProps(float FuckUpProb, float step, float end, float critAIprob)
		{
			this.critAIprob = critAIprob;
			this.FuckUpProb = FuckUpProb;
			this.step = step;
			this.end = end;
			this.start = false;
			this.counter = 0;

			// On 5-wide boards the step is 1.5 times larger, so 10 becomes 15.
			if (this.Width == 5)
			{
				this.step = step * 1.5f;
			}
		}

		public override void Play(Vector2 pos, Figure fig)
		{
			base.Play(pos, fig);
			counter++;
			if (fig == Figure.AI)
			{
				UpdateProb();
			}
		}

		public virtual void UpdateProb()
		{
			if (SymbolsToWin == 4)
			{
				FuckUpProb = end;
			}
			if(counter > Width * (7.0f / 6.0f) - 35.0f / 6.0f)
			{
				start = true;
			}
			if (start)
			{
				FuckUpProb = Math.Min(FuckUpProb + step, end);
			}
		}

		public virtual Vector2 GetBestMove()
		{
			bool fuck = false;
			List<SmartTile> result;

			result = this.game.GetWinning(Figure.AI);
			if (result.Count > 0)
			{
				return result.Random().Position;
			}
			result = this.game.GetWinning(Figure.player);
			if (result.Count > 0)
			{
				if (Width <= 6)
				{
					fuck = AiRandomizer.Random(FuckUpProb) && Fuckable();
					if (!fuck)
					{
						return result.Random().Position;
					}
				}
				else
				{
					return result.Random().Position;
				}
			}

			result = this.game.GetCritical(Figure.AI);
			if (result.Count > 0)
			{
				if (AiRandomizer.Random(critAIprob))
				{
					return result.Random().Position;
				}
			}

			result = this.game.GetCritical(Figure.player, true);
			if (result.Count > 0)
			{
				fuck = AiRandomizer.Random(FuckUpProb) && Fuckable();
				if (!fuck)
				{
					return result.Random().Position;
				}
			}

			// Random(50) succeeds for 51 of 100 draws; a skipped block always takes the
			// longest-line branch.
			if (AiRandomizer.Random(50) || fuck)
			{
				result = this.game.GetLongestTiles(Figure.AI);
				if (result.Count > 0)
				{
					return result.First().Position;
				}
			}
			else
			{
				result = this.game.GetActiveTilesNeighbor();
				if (result.Count > 0)
				{
					// Sorting descending and cutting to three keeps the three best-evaluated
					// tiles; with five candidates the last two are dropped. One of the three is
					// then picked at random.
					result = result.OrderByDescending(t => t.EvalFunction()).ToList();
					if (result.Count > 3)
					{
						result.RemoveRange(3, result.Count - 3);
					}
					return result.Random().Position;
				}
			}

			return this.game.GetActiveTilesNeighbor().Random().Position;
		}

		public virtual Vector2 GetFirstBestMove()
		{
			SmartTile best = null;
			if (Width > 4)
			{
				best = this.game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 1).ToList().Random();
			}
			// Wider than 7 replaces the radius-1 choice with radius 2; the fallback below takes
			// the nearest empty tile when nothing was picked.
			if (Width > 7)
			{
				best = this.game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 2).ToList().Random();
			}
			return (best ?? this.game.GetEmptyTiles().OrderBy(t => t.DistFromCenter(Width, Height)).First()).Position;
		}
	}
}
