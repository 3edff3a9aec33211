/*
 * Declares the grid and tile effect bases. Grid effects must implement both play overloads. Tile
 * effects implement only the single-tile overload with options, and the other overloads route to
 * it with null options.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.view;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Effects
{
    #region boards

    public abstract class GridEffect:BaseEffect
    {
        public abstract void PlayGridEffect( GridSpaceView grid);
        public abstract void PlayGridEffect( GridSpaceView grid, EffectOptions options );
    }

    #endregion boards

    #region tiles


    public abstract class TileEffect : BaseEffect
    {
        public virtual void PlayTileEffect(IEnumerable<TileView> tiles)
        {
            PlayTileEffect(tiles, null);
        }

        public virtual void PlayTileEffect(IEnumerable<TileView> tiles, EffectOptions options)
        {
            // Clears earlier highlights first, so each call replaces rather than adds; a null
            // collection just clears.
            CleanUp();

            if(tiles!= null)
            {
                foreach (var tileView in tiles)
                {
                    PlayTileEffect(tileView, options);
                }
            }
        }

        public virtual void PlayTileEffect(TileView tile)
        {
            // A null tile is skipped.
            if(tile!= null)
            {
                PlayTileEffect(tile,null);
            }
        }

        public abstract void PlayTileEffect(TileView tile, EffectOptions options);
    }


    #endregion
}
