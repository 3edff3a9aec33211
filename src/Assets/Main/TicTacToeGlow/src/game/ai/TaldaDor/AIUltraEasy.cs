/*
 * Easiest AI: it fixes the probability settings and blocks a player's winning or critical tile at
 * most once. After the first block, blocked stays true, and it starts true on 5- or 6-wide boards
 * with 5 or more to win, where no block happens.
 */
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
	internal class AIUltraEasy : AIPropabilityBase, IAIEngine
	{

	    public AIUltraEasy(int width, int height, int symbolsToWin)
			: base(width, height, symbolsToWin)
		{
			this.SetupProps();
		}

		public AIUltraEasy(int width, int height, int symbolsToWin, System.Collections.Generic.List<Tile> inactiveTiles)
			: base(width, height, symbolsToWin, inactiveTiles)
		{
			this.SetupProps();
		}

		public AIUltraEasy(LineBoard game, int width, int height, int symbolsToWin)
			: base(game, width, height, symbolsToWin)
		{
			this.SetupProps();
		}


		public void SetupProps()
		{
			// Maps to FuckUpProbWin 30, FuckUpProbCrit 30, stepCrit 25, stepWin 15, endCrit 100,
			// endWin 100, critAIprob 80; once ramping starts, the crit chance goes 30, 55, 80,
			// 100.
			base.SetupProps(30, 30, 25, 15, 100, 100, 80);
		}

		public override Vector2 GetBestMove()
		{
			bool fuck = false;
			var result = this.game.GetWinning(Figure.AI);
			if (result.Count > 0)
			{
				return result.Random().Position;
			}
			result = this.game.GetWinning(Figure.player);
			if (result.Count > 0)
			{
				fuck = AiRandomizer.Random(this.FuckUpProbWin) && this.Fuckable();
				// If the block is skipped only because blocked is set, fuck stays false and the
				// move falls to the random branches below.
				if (!fuck && !this.blocked)
				{
					this.blocked = true;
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
				if (!fuck && !this.blocked)
				{
					this.blocked = true;
					return result.Random().Position;
				}
			}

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

		public override Vector2 GetFirstBestMove()
		{
			// The opening tile is random within distance 3 of the centre, or (0,0) if none
			// qualifies.
			var best = this.game.GetEmptyTiles().Where(t => t.DistFromCenter(Width, Height) <= 3).ToList().Random();
			if (best != null)
			{
				return best.Position;
			}
			return new Vector2(0, 0);
		}
	}
}
