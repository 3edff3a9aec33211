/*
 * StartBlockedAndRemovingGameMod blocks a number of random empty tiles when the game starts, then
 * frees one random blocked tile each time its conditions pass. Both steps update the logic grid,
 * the tile view and, if present, the AI.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.mechanics.conditions;
using Assets.Main.TicTacToeGlow.src.game.view;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics.mods
{
    public class StartBlockedAndRemovingGameMod : GameMod
    {
        public StartBlockedAndRemovingGameMod(IGameModCondition[] conditions)
            : base(conditions)
        {
        }

        public override GameModType _Type
        {
            get { return GameModType.StartBlockedAndRemoving; }
        }

        protected override void DoApply(GameControll gameControll, GameGrid logicGrid,
            GridSpaceView presentationGrid,
            Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            // Every tile on the grid is scanned, so tiles blocked by other mods can be freed as
            // well.
            var tiles = logicGrid.GetAllTiles().Where(x => x._Type == Tile.TYPE_BLOCKED).ToList();

            // Once nothing is blocked, later applications have no effect.
            if (!tiles.Any())
                return;

            var t = tiles.SelectRandom();

            logicGrid.SetGrid(t._X, t._Y, Tile.TYPE_NONE);
            var view = presentationGrid.GetTileView(t._X, t._Y);
            view.SetType(Tile.TYPE_NONE, false);

            if (ai != null)
            {
                // The AI gets the freed cell as an empty tile through SetTiles.
                ai.SetTiles(new List<Tile>()
                {
                    new Tile(t._X, t._Y, Tile.TYPE_NONE)
                });
            }
        }

        public override void Init(GameControll gameControll, GameGrid logicGrid,
            GridSpaceView presentationGrid,
            Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            // The count comes from an OnStartXModCondition matched by exact type; without one,
            // Init blocks nothing.
            var blockCount = _Conditions.FirstOrDefault(x => x.GetType() == typeof (OnStartXModCondition));

            if (blockCount)
            {
                // GetInterval<int> returns _StartRepeats, so a value of 3 asks for three random
                // empty tiles.
                var tiles = logicGrid.RandomEmpty(blockCount.GetInterval<int>());

                foreach (var t in tiles)
                {
                    logicGrid.SetGrid(t._X, t._Y, Tile.TYPE_BLOCKED);
                    var view = presentationGrid.GetTileView(t._X, t._Y);
                    view.SetBlocker(0);

                    if (ai != null)
                    {
                        ai.BlockTile(t._X, t._Y);
                    }
                }
            }
        }
    }
}
