// Stand-in for ZPlayerPrefs, a third-party asset that keeps prefs encrypted. Here it hands every call
// on to PlayerPrefs as it is, with no encryption.
using UnityEngine;

public static class ZPlayerPrefs
{
    public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
    public static string GetString(string key) { return PlayerPrefs.GetString(key); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
    public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
}
