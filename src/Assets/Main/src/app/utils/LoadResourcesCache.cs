/*
 * A lazily created shared instance loads each Resources path once and returns the same asset
 * object on every later call with that path. A path that loads nothing is stored as null, and
 * later calls return that null without loading again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Main.src.app.utils
{
	public class LoadResourcesCache
	{
		private Dictionary<string, Object> m_Cachced;

		private static LoadResourcesCache m_Instace;

		public static LoadResourcesCache Instance
		{
			get
			{
				if (m_Instace == null) 
				{
					m_Instace = new LoadResourcesCache ();
				}

				return m_Instace;
			}
		}

		public LoadResourcesCache()
		{
			m_Cachced = new Dictionary<string, Object> ();
		}

		public T Load<T>(string prefabId) where T : UnityEngine.Object
		{
			if (m_Cachced.ContainsKey (prefabId)) 
			{
				// The cast uses the caller's T, so asking for a different asset type under a path
				// already cached as another type throws InvalidCastException.
				return (T)m_Cachced [prefabId];
			}

			return (T)(m_Cachced[prefabId] = Resources.Load<T>(prefabId));
		}

		public T LoadAndInit<T>(string prefabId) where T : UnityEngine.Object
		{
			T prefab = Load<T> (prefabId);

			// Instantiate makes a copy of the cached prefab, so changes to the copy leave the
			// cached asset untouched.
			return Object.Instantiate (prefab);
		}
	}
}
