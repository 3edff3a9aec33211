/*
 * Global entry point, kept across scene loads, that loads particle prefabs through
 * LoadResourcesCache and parents them at unit scale under the object tagged MainCanvas. Instance
 * refers to the most recently awakened EffectLayer.
 */
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.Assertions;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using Assets.Utils; 
using Assets.External_Assets.Utils;
using Assets.Main.src.app.utils;

namespace Assets.NordeDor.Unity.Framework.UI
{
	public class EffectLayer : MonoBehaviour
	{
		public static EffectLayer Instance;

		public bool Enabled;
		
		void Awake()
		{
			Instance = this;
			DontDestroyOnLoad(this);
		}


		public ParticleSystem ParticleChanceScreen()
		{
			// Only this method checks Enabled; when Enabled is false, nothing is loaded.
			if (Enabled == false)
				return null;

			GameObject parentCanvas = GameObject.FindGameObjectWithTag("MainCanvas");
			ParticleSystem ps = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticlesLeft");
			if (ps)
			{
				ps.transform.SetParent(parentCanvas.transform);
				ps.transform.localScale = Vector3.one;
				// The two systems sit half the screen width either side of the canvas centre: a
				// width of 1080 puts them at -540 and 540.
				ps.transform.localPosition = new Vector3(-(ScreenSizeHelper._ScreenWidth/2), 0);
			}
			// Each load is checked on its own, so a prefab that fails to load skips only its own
			// side.
			ps = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticlesRight");
			if (ps)
			{
				ps.transform.SetParent(parentCanvas.transform);
				ps.transform.localScale = Vector3.one;
				ps.transform.localPosition = new Vector3((ScreenSizeHelper._ScreenWidth / 2), 0);
			}
			return null;
		}
		
		public ParticlesTrailEffectScript CirclingPathParticles()
		{
			GameObject parentCanvas = GameObject.FindGameObjectWithTag("MainCanvas");
			ParticlesTrailEffectScript effect = LoadResourcesCache.Instance.LoadAndInit<ParticlesTrailEffectScript>("Prefabs/CirclingPathParticles") ;
			
			effect.transform.SetParent(parentCanvas.transform);
			effect.transform.localScale = Vector3.one;
			return effect;
		}

		public ParticlesTrailEffectScript PointsMovePathParticles()
		{
			GameObject parentCanvas = GameObject.FindGameObjectWithTag("MainCanvas");
			ParticlesTrailEffectScript effect = LoadResourcesCache.Instance.LoadAndInit<ParticlesTrailEffectScript>("Prefabs/PointsPathParticles") ;

			effect.transform.SetParent(parentCanvas.transform);
			effect.transform.localScale = Vector3.one;
			return effect;
		}

		public ParticleSystem StarsParticleEffect()
		{
			GameObject parentCanvas = GameObject.FindGameObjectWithTag("MainCanvas");
			ParticleSystem particleSystem = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/StarsEfect") as ParticleSystem;

			particleSystem.transform.SetParent(parentCanvas.transform);
			particleSystem.transform.localScale = Vector3.one;
			return particleSystem;
		}

	}
}
