/*
 * RandomBlockedTilesGameMode blocks one random empty tile each time its conditions pass, and it
 * updates the logic grid, the tile's view and the AI when one is present.
 */
using Assets.Main.TicTacToeGlow.src.game.view;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics.mods
{
    public class RandomBlockedTilesGameMode : GameMod
    {
        public RandomBlockedTilesGameMode(params IGameModCondition[] conditions)
            : base(conditions)
        {
        }

        public override GameModType _Type
        {
            get { return GameModType.RandomBlockedTiles; }
        }

        protected override void DoApply(GameControll gameControll, GameGrid logicGrid,
            GridSpaceView presentationGrid, Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            // Only one tile is asked for, and the loop handles however many come back, including
            // none.
            var tiles = logicGrid.RandomEmpty(1);

            foreach (var t in tiles)
            {
                logicGrid.SetGrid(t._X, t._Y, Tile.TYPE_BLOCKED);
                var view = presentationGrid.GetTileView(t._X, t._Y);
                view.SetBlocker(0);

                // The AI is optional; when present it is told about the block so its board matches
                // the logic grid.
                if (ai != null)
                {
                    ai.BlockTile(t._X, t._Y);
                }
            }
        }
    }
}
