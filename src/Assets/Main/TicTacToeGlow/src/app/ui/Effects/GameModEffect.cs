/*
 * Holds an optional grid effect and an optional tile effect, each with an optional sound. A sound
 * plays only after its effect has been started, and never when that effect is unset. Cleanup
 * forwards to whichever effects are assigned.
 */
using Assets.Main.TicTacToeGlow.src.game.view;
using System;
using System.Collections;
using System.Collections.Generic;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Effects
{
    [Serializable]
    public class GameModEffect : MonoBehaviour
    {
        public GridEffect _GridEffect;
        public TileEffect _TileEffect;

        public SoundEffect _GridSoundEffect;
        public SoundEffect _TileSoundEffect;

        public void PlayGridEffect(GridSpaceView grid)
        {
            if(_GridEffect != null)
            {
                _GridEffect.PlayGridEffect(grid);

                if (_GridSoundEffect != null)
                    _GridSoundEffect.Play();
            }
        }

        public void PlayTileEfect(IEnumerable<TileView> tiles)
        {
            if(_TileEffect != null)
            {
                // The whole tile collection goes in one call, so the sound plays once per call,
                // not once per tile.
                _TileEffect.PlayTileEffect(tiles);

                if (_TileSoundEffect != null)
                    _TileSoundEffect.Play();
            }
        }

        public void Cleanup()
        {
            if (_GridEffect != null)
                _GridEffect.CleanUp();

            if (_TileEffect != null)
                _TileEffect.CleanUp();
        }

    }
}
