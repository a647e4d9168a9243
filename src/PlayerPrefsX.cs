using UnityEngine;

/// <summary>
/// Bools kept as the PlayerPrefs strings "true" and "false" under the same key, so the scripts
/// that read bool.Parse(PlayerPrefs.GetString(key, "true")) and PlayerPrefs.HasKey see them too.
/// </summary>
public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetString(name, value ? "true" : "false");
    }

    public static bool GetBool(string name, bool defaultValue = false)
    {
        return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetString(name) == "true" : defaultValue;
    }
}
