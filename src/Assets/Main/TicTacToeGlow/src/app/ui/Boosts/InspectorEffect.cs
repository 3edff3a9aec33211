/*
 * Plays the inspector boost: a sound plus an outline particle effect over the game grid, and a
 * per-tile outline effect on the tiles passed to AffectTiles. The grid and tile effects are
 * replaceable fields with outline defaults, and Cleanup clears both. InspectorHint is a plain
 * holder for a turn flag and a list of board positions.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.app.ui.Effects;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.view;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
    public class InspectorEffect : BoostEffect
    {
        public SoundEffect[] _TileSounds;

        public GridEffect _GridEffect = new OutlineParticleGridEffect();
        public TileEffect _TileEffect = new OutlineParticleTileEffect();

        public override void Play()
        {
            // Sets the effect transform to zero scale before playing; the visible part comes from
            // the grid effect.
            _EffectTranform.transform.localScale = Vector3.zero;
            PlaySound();
            _GridEffect.PlayGridEffect(InGameCore.Instace._GridSpaceView);
        }

        public override void Play(EffectOptions options)
        {
            _EffectTranform.transform.localScale = Vector3.zero;
            // The options are kept in _Options before the grid effect plays with them.
            _Options = options;
            PlaySound();
            _GridEffect.PlayGridEffect(InGameCore.Instace._GridSpaceView,options);
        }

        public override void AffectTiles(List<TileView> tiles, EffectOptions options)
        {
            // A null or empty list clears the current tile highlights instead of playing anything.
            if (tiles == null || !tiles.Any())
            {
                _TileEffect.CleanUp();
                return;
            }
            _TileEffect.PlayTileEffect(tiles,options);
        }

        public override void AffectTiles(List<TileView> tiles)
        {
            AffectTiles(tiles,null);
        }

        protected void OnDisable()
        {
            // Collapses the transform again on disable, matching the state Play starts from.
            _EffectTranform.transform.localScale = Vector3.zero;
        }

        public override void Cleanup()
        {
            _GridEffect.CleanUp();
            _TileEffect.CleanUp();
        }

    }

    public class InspectorHint
    {
        public bool _PlayerTurnHint;

        public List<Position> _PossibleWinningPos;
    }
}
