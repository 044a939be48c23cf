// Replacement for the PlayerPrefsX helper (stores a quaternion through PlayerPrefs as four floats under key_x, key_y, key_z, key_w).
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetQuaternion(string key, Quaternion value)
    {
        PlayerPrefs.SetFloat(key + "_x", value.x);
        PlayerPrefs.SetFloat(key + "_y", value.y);
        PlayerPrefs.SetFloat(key + "_z", value.z);
        PlayerPrefs.SetFloat(key + "_w", value.w);
    }

    public static Quaternion GetQuaternion(string key, Quaternion defaultValue)
    {
        if (!PlayerPrefs.HasKey(key + "_w"))
            return defaultValue;
        return new Quaternion(PlayerPrefs.GetFloat(key + "_x"), PlayerPrefs.GetFloat(key + "_y"),
            PlayerPrefs.GetFloat(key + "_z"), PlayerPrefs.GetFloat(key + "_w"));
    }
}
