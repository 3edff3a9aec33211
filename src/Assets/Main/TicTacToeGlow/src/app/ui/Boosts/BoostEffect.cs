/*
 * Base class for boost visuals: subclasses implement Play and AffectTiles, each with and without
 * options, and PlaySound plays a SoundEffect found on the same GameObject.
 */
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
	using System.Collections.Generic;
	using game.view;

	public abstract class BoostEffect : MonoBehaviour
	{
		public Transform _EffectTranform;
		public EffectOptions _Options;

		private SoundEffect _SoundEffect;

		public abstract void Play();
		public abstract void Play(EffectOptions options);
		public abstract void AffectTiles(List<TileView> tiles);
		public abstract void AffectTiles(List<TileView> tiles, EffectOptions options);

		public void PlaySound()
		{
			// Looked up lazily and cached; if none is attached, the effect stays silent and the
			// lookup is tried again on the next call.
			if(_SoundEffect == null)
			{
				_SoundEffect = GetComponent<SoundEffect>();
			}
			if(_SoundEffect != null)
			{
				_SoundEffect.Play();
			}
		}

		public virtual void Cleanup()
		{
		}
	}
}
