/*
 * Clears a tile 0.4 seconds after the call by setting its type to none, passing true as the second
 * argument. The options argument is not used.
 */
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.view;
using Assets.NordeDor.Unity.Framework.UI;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Effects
{
    public class ScaleAndFadeTileEffect : TileEffect
    {
        public override void PlayTileEffect(TileView tile, EffectOptions options)
        {

            TimeoutSingleton.Add(0.4f, () =>
            {
                tile.SetType(game.Tile.TYPE_NONE, true);
            });
        }
    }
}
