/*
 * Plays the rewind boost: a sound, then the effect transform stretched open and shut on its Y
 * axis, plus a scale-and-fade effect on the tiles given to AffectTiles.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Effects;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.view;
using DG.Tweening;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
    public class RewindEffect : BoostEffect
    {
        public ScaleAndFadeTileEffect _TileEffect = new ScaleAndFadeTileEffect();

        
        /// <summary>
        /// Options are ignored; both overloads run the same timed sequence.
        /// </summary>
        public override void Play(EffectOptions options)
        {
            Play();
        }

        public override void AffectTiles(List<TileView> tiles, EffectOptions options)
        {
            _TileEffect.PlayTileEffect(tiles,options);
        }

        public override void Play()
        {
            PlaySound();
            // The transform opens at 0.2 s over 0.15 s and closes at 0.8 s, so it stays fully open
            // from 0.35 s to 0.8 s.
            TimeoutSingleton.Add(0.2f, () =>
            {
                _EffectTranform.transform.DOScaleY(1f, 0.15f);
            });

            TimeoutSingleton.Add(0.8f, () =>
            {
                _EffectTranform.transform.DOScaleY(0, 0.15f);
            });
        }

        public override void AffectTiles(List<TileView> tiles)
        {
            AffectTiles(tiles,null);
        }
    }
}
