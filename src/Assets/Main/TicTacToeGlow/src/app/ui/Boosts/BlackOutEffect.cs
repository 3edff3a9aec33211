/*
 * Plays the blackout boost effect: a sound, then the effect transform scales in and its sprite
 * sheet restarts, and later it scales out, while tile handling goes to a CircleToCenterTileEffect.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.ui.Effects;
using Assets.Main.TicTacToeGlow.src.game.view;
using DG.Tweening;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
	public class BlackOutEffect : BoostEffect
	{
		public CircleToCenterTileEffect _TleEffect = new CircleToCenterTileEffect();

		public override void Play(EffectOptions options)
		{
			Play();
		}

		public override void AffectTiles(List<TileView> tiles, EffectOptions options)
		{
			_TleEffect.PlayTileEffect(tiles, options);
		}

		public override void Play()
		{
			PlaySound();
			// Two delayed callbacks: at 0.2 the effect grows to full size over 0.25 and the sprite
			// sheet restarts at frame 0; at 2 it shrinks to zero over 0.15.
			TimeoutSingleton.Add(0.2f, delegate
			{
		     	 _EffectTranform.DOScale(Vector3.one, 0.25f);
		     	 _EffectTranform.GetComponent<SpriteSheet>().GotoAndPlay(0);
			});
			TimeoutSingleton.Add(2f, delegate
			{
		     	 _EffectTranform.DOScale(Vector3.zero, 0.15f);
			});
		}

		public override void AffectTiles(List<TileView> tiles)
		{
			AffectTiles(tiles, null);
		}
	}
}
