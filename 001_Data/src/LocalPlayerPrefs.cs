/*
 * Forwards each call unchanged to Unity's PlayerPrefs, keeping all local-save access in one place.
 */
using UnityEngine;

/// <summary>
/// 本地存档：对 PlayerPrefs 的一层封装
/// </summary>
public static class LocalPlayerPrefs
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static string GetString(string key, string defaultValue = "")
    {
        // A missing key returns the supplied default: empty text for strings, 0 for ints.
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    /// <summary>
    /// Flushes pending writes to storage instead of waiting for the application to quit.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.Save();
    }
}
