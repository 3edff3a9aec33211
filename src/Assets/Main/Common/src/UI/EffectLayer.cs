/*
 * Persistent singleton that spawns particle prefabs onto the object tagged MainCanvas. Awake
 * stores the latest instance in Instance and keeps it across scene loads. Each method finds the
 * canvas, asks LoadResourcesCache for a prefab by path, parents it under the canvas and resets its
 * scale.
 */
using Assets.Main.src.app.utils;
using Assets.External_Assets.Utils;
using Assets.Main.TicTacToeGlow.src.app.ui.ParticleEffects;
using UnityEngine;

namespace Assets.Main.Common.src.UI
{
	public class EffectLayer : MonoBehaviour
	{
		public static EffectLayer Instance;

		private void Awake()
		{
			Instance = this;
			DontDestroyOnLoad(this);
		}

		public ParticleSystem ParticleChanceScreen()
		{
			GameObject MainCanvas = GameObject.FindGameObjectWithTag("MainCanvas");

			ParticleSystem ps = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticlesLeft");
			if (ps)
			{
				ps.transform.SetParent(MainCanvas.transform);
				// SetParent keeps world scale by default, so local scale is reset to one to match
				// the canvas.
				ps.transform.localScale = Vector3.one;
				// Places the two systems half the screen width to the left and right of the canvas
				// origin.
				ps.transform.localPosition = new Vector3(-(ScreenSizeHelper._ScreenWidth / 2f), 0);
			}
			ParticleSystem ps1 = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticlesRight");
			if (ps1)
			{
				ps1.transform.SetParent(MainCanvas.transform);
				ps1.transform.localScale = Vector3.one;
				ps1.transform.localPosition = new Vector3(ScreenSizeHelper._ScreenWidth / 2f, 0);
			}
			// Returns null; the two systems it spawned can be reached only through the canvas
			// hierarchy.
			return null;
		}

		public ParticlesTrailEffectScript CirclingPathParticles()
		{
			GameObject MainCanvas = GameObject.FindGameObjectWithTag("MainCanvas");
			ParticlesTrailEffectScript ps = LoadResourcesCache.Instance.LoadAndInit<ParticlesTrailEffectScript>("Prefabs/CirclingPathParticles");

			ps.transform.SetParent(MainCanvas.transform);
			ps.transform.localScale = Vector3.one;
			
			return ps;
		}

		public ParticlesTrailEffectScript PointsMovePathParticles()
		{
			GameObject MainCanvas = GameObject.FindGameObjectWithTag("MainCanvas");
			ParticlesTrailEffectScript ps = LoadResourcesCache.Instance.LoadAndInit<ParticlesTrailEffectScript>("Prefabs/PointsPathParticles");

			ps.transform.SetParent(MainCanvas.transform);
			ps.transform.localScale = Vector3.one;

			return ps;
		}

		public ParticleSystem StarsParticleEffect()
		{
			GameObject MainCanvas = GameObject.FindGameObjectWithTag("MainCanvas");
			ParticleSystem ps = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/StarsEfect");

			ps.transform.SetParent(MainCanvas.transform);
			ps.transform.localScale = Vector3.one;

			return ps;
		}
	}
}
