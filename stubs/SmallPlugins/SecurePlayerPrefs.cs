// Stand-in for the CPlayerPrefs and ZPlayerPrefs plugins (encrypted PlayerPrefs): values are kept, unencrypted, in
// UnityEngine.PlayerPrefs; floats and doubles are stored as invariant-culture strings.
using System.Globalization;
using UnityEngine;

public static class CPlayerPrefs
{
    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        float v;
        // A key written with plain PlayerPrefs.SetFloat reads back as the default, since only
        // strings are parsed.
        return PlayerPrefs.HasKey(key) && float.TryParse(PlayerPrefs.GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static double GetDouble(string key, double defaultValue = 0)
    {
        double v;
        return PlayerPrefs.HasKey(key) && double.TryParse(PlayerPrefs.GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
    }

    public static void SetDouble(string key, double value)
    {
        PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }
}

public static class ZPlayerPrefs
{
    public static int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    /// <summary>
    /// isDecrypt is ignored here.
    /// </summary>
    public static int GetInt(string key, int defaultValue, bool isDecrypt = false)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultValue;
    }
}
