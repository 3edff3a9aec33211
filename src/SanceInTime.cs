/*
 * Keeps a static last-success time per id and decides whether an event may fire, always after two
 * intervals and by chance after one.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SanceInTime
{

	static Dictionary<string, float> m_Dictonary = new Dictionary<string, float> ();

	public static bool Check(string id, float maxTime, float sance = 1.0f, bool onlyView = false)
	{
		float time = Time.time;

		if (!m_Dictonary.ContainsKey(id))
		{
			// Seeding one interval plus 0.01 s back sends a first call straight to the chance
			// branch; with maxTime 5 and sance 0.3, 5–10 s after success gives true 30% of the
			// time.
			m_Dictonary.Add(id, time - maxTime - 0.01f);
		}

		if (time >= m_Dictonary[id] + maxTime + maxTime)
		{
			if(!onlyView)
				m_Dictonary[id] = time;
			return (true);
		}
		else if (time >= m_Dictonary[id] + maxTime)
		{
			if (Mathf.Approximately(sance, 1.0f) || sance > Random.value)
			{
				if(!onlyView)
					m_Dictonary[id] = time;
				return true;
			}
		}

		return false;
	}

	public static void SetExpired(string id)
	{
		float time = Time.time;
		
		if (!m_Dictonary.ContainsKey(id))
		{
			m_Dictonary.Add(id, 0.0f);
		}
		
		m_Dictonary[id] = time;
	}

	public static bool Exists(string id)
	{
		return m_Dictonary.ContainsKey(id);
	}
	
	public static void Remove(string id)
	{
		if (m_Dictonary.ContainsKey(id))
		{
			m_Dictonary.Remove(id);
		}
	}

	public static void Clear()
	{
		m_Dictonary.Clear();
	}
}
