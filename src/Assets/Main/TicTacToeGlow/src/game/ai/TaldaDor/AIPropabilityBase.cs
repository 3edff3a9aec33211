/*
 * Base for AIs that sometimes skip a block on purpose: before blocking a player's winning or
 * critical tile it rolls a percentage chance, and if the roll hits and Fuckable() agrees, it
 * leaves the tile open. Both chances start at the SetupProps values. Once enough moves have been
 * played, each chance grows by its step after every AI move, capped at its end value. Play counts
 * moves of both sides in counter, so SetupProps must run first to reset counter and flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
	public abstract class AIPropabilityBase : AIBase
	{
		protected float FuckUpProbWin;

		protected float FuckUpProbCrit;

		protected bool startWin;
		protected bool startCrit;

		protected float stepWin;
		protected float stepCrit;

		protected float endWin;
		protected float endCrit;

		/// <summary>
		/// Percentage chance of taking one of the AI's own critical tiles when any exist; otherwise
		/// the search moves on to blocking.
		/// </summary>
		protected float critAIprob;

		public int counter;
		/// <summary>
		/// Set for 5- and 6-wide boards with at least 5 to win; AIUltraEasy reads it to limit
		/// blocking.
		/// </summary>
		protected bool blocked;

	    public AIPropabilityBase(int width, int height, int symbolsToWin)
			: base(width, height, symbolsToWin)
		{
		}
		public AIPropabilityBase(int width, int height, int symbolsToWin, List<Tile> inactiveTiles)
			: base(width, height, symbolsToWin, inactiveTiles)
		{
		}
		public AIPropabilityBase(LineBoard game, int width, int height, int symbolsToWin)
			: base(game, width, height, symbolsToWin)
		{
		}

		public virtual void SetupProps(float FuckUpProbWin, float FuckUpProbCrit, float stepCrit, float stepWin, float endCrit, float endWin, float critAIprob)
		{
			this.FuckUpProbWin = FuckUpProbWin;
			this.FuckUpProbCrit = FuckUpProbCrit;
			this.stepCrit = stepCrit;
			this.stepWin = stepWin;
			this.endCrit = endCrit;
			this.endWin = endWin;
			this.startWin = false;
			this.startCrit = false;
			this.counter = 0;
			this.critAIprob = critAIprob;

			// The steps arrive crit first; on 5- and 6-wide boards stepWin becomes stepCrit times
			// 2 or 1.5, so stepCrit 25 gives 50 or 37.5.
			if (this.Width == 6)
			{
				this.stepWin = this.stepCrit * 1.5f;
			}
			if (this.Width == 5)
			{
				this.stepWin = this.stepCrit * 2f;
			}
			blocked = false;
			if (this.Width == 5 || this.Width == 6)
			{
				if (this.SymbolsToWin >= 5)
				{
					blocked = true;
				}
			}
		}

		public override void Play(Vector2 pos, Figure fig)
		{
			base.Play(pos, fig);
			this.counter++;
			if (fig == Figure.AI)
			{
				UpdateProb();
			}
		}

		public void UpdateProb()
		{
			if (this.SymbolsToWin == 4)
			{
				this.FuckUpProbCrit = this.endCrit;
				this.FuckUpProbWin = this.endWin;
			}
			// The threshold is (7·Width − 35)/6. Width 5 gives 0, so growth starts after the first
			// move; Width 11 gives 7, so counter must reach 8.
			if (this.counter > this.Width * (7.0f / 6.0f) - 35.0f / 6.0f)
			{
				this.startCrit = true;
			}
			if (this.startCrit)
			{
				this.FuckUpProbCrit = Math.Min(this.FuckUpProbCrit + this.stepCrit, this.endCrit);
			}
			if (this.counter > this.Width * (7.0f / 6.0f) - 35.0f / 6.0f)
			{
				this.startWin = true;
			}
			if (this.startWin)
			{
				this.FuckUpProbWin = Math.Min(this.FuckUpProbWin + this.stepWin, this.endWin);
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
				// A true fuck leaves the player's win open and continues; it also forces the
				// longest-line branch below unless a later critical roll resets it.
				fuck = AiRandomizer.Random(this.FuckUpProbWin) && this.Fuckable();
				if (!fuck)
				{
					return result.Random().Position;
				}
			}

			result = this.game.GetCritical(Figure.AI);
			if (result.Count > 0)
			{
				if (AiRandomizer.Random(this.critAIprob))
				{
					return result.Random().Position;
				}
			}

			result = this.game.GetCritical(Figure.player, true);
			if (result.Count > 0)
			{
				fuck = AiRandomizer.Random(this.FuckUpProbCrit) && this.Fuckable();
				if (!fuck)
				{
					return result.Random().Position;
				}
			}
	        // temp is 0–99: 0–30 (31%) plays the first longest AI tile, 31–60 (30%) one of the
	        // three best-evaluated neighbours, and 61–99 falls to the last line, as does an empty
	        // branch.
	        int temp = AiRandomizer.RandomNumber();
	        if (temp <= 30 || fuck)
			{
				result = this.game.GetLongestTiles(Figure.AI);
				if (result.Count > 0)
				{
					return result.First().Position;
				}
			}
	        else if ( 30 <= temp && temp <= 60 )
			{
				result = this.game.GetActiveTilesNeighbor();

				if (result.Count > 0)
				{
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
			// Random returns null on an empty list, so (0,0) is returned when no empty tile lies
			// within distance 2 of the centre.
			var best = this.game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 2).ToList().Random();
			if (best != null)
			{
				return best.Position;
			}
			return new Vector2(0, 0);
		}
	}
}
