/*
 * Keeps one int, float or double under a string key, picking the matching CPlayerPrefs get and set
 * calls by comparing typeof(T) at run time. ChangeValue reads the value, adds to it, writes it
 * back and then calls onValueChanged, while SetValue overwrites the value without notifying
 * anyone.
 */
using UnityEngine;
using System;

public class StoredValue<T>
{
	/// <summary>
	/// Called at the end of every ChangeValue call and never by SetValue; null means there are no
	/// listeners.
	/// </summary>
	public Action onValueChanged;
	public string key;
	public T defaultValue;

	public StoredValue(string key, T defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
		return ;
	}

	/// <summary>
	/// Passes defaultValue as the read fallback, so with a default of 10 and a delta of 5, a key
	/// that was never written becomes 15.
	/// </summary>
	public void ChangeValue(T delta)
	{
		if(typeof(T) == typeof(int))
		{
			int val = CPlayerPrefs.GetInt(key, Convert.ToInt32(defaultValue));
			CPlayerPrefs.SetInt(key, val + Convert.ToInt32(delta));
		}
		else
		{
			if(typeof(T) == typeof(float))
			{
				float val = CPlayerPrefs.GetFloat(key, Convert.ToSingle(defaultValue));
				CPlayerPrefs.SetFloat(key, val + Convert.ToSingle(delta));
			}
			else
			{
				if(typeof(T) == typeof(double))
				{
					double val = CPlayerPrefs.GetDouble(key, Convert.ToDouble(defaultValue));
					CPlayerPrefs.SetDouble(key, val + Convert.ToDouble(delta));
				}
			}
		}
		if(onValueChanged != null)
		{
			onValueChanged();
		}

		return ;
	}

	public void SetValue(T value)
	{
		if(typeof(T) == typeof(int))
		{
			CPlayerPrefs.SetInt(key, Convert.ToInt32(value));
		}
		else
		{
			if(typeof(T) == typeof(float))
			{
				CPlayerPrefs.SetFloat(key, Convert.ToSingle(value));
			}
			else
			{
				if(typeof(T) == typeof(double))
				{
					CPlayerPrefs.SetDouble(key, Convert.ToDouble(value));
				}
			}
		}

		return ;
	}

	public T GetValue()
	{
		if(typeof(T) == typeof(int))
		{
			int val = CPlayerPrefs.GetInt(key, Convert.ToInt32(defaultValue));
			return (T)Convert.ChangeType(val, typeof(T));
		}
		else
		{
			if(typeof(T) == typeof(float))
			{
				float val = CPlayerPrefs.GetFloat(key, Convert.ToSingle(defaultValue));
				return (T)Convert.ChangeType(val, typeof(T));
			}
			else
			{
				// Any T other than int or float takes this double path, and the double is
				// converted back to T.
				double val = CPlayerPrefs.GetDouble(key, Convert.ToDouble(defaultValue));
				return (T)Convert.ChangeType(val, typeof(T));
			}
		}
	}
}
