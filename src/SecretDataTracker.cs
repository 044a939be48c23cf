/*
 * Saves and loads a character's joint scales and colour in PlayerPrefs under fixed keys. An array
 * is stored as a count key plus one float key per index, and a colour as four channel keys with
 * the suffixes _r, _g, _b and _a. Each getter reads back the same keys its setter writes, and
 * values that were never saved come back as 1.
 */
using UnityEngine;

public static class SecretDataTracker
{
    private const string HeadJointScaleKey = "SonicHeadJointScale";
    private const string BaseJointScaleKey = "SonicBaseJointScale";
    private const string FeetJointScaleKey = "SonicFeetJointScale";
    private const string SonicColorKey = "SonicColor";

    /// <summary>
    /// data and both of its arrays must be non-null, since SetFloatArray reads their Length.
    /// </summary>
    public static void SetJointScale(MySonicData data)
    {
        PlayerPrefs.SetFloat(HeadJointScaleKey, data.headJointScale);
        SetFloatArray(BaseJointScaleKey, data.baseJointScale);
        SetFloatArray(FeetJointScaleKey, data.feetJointScale);
    }

    // Null until SetJointScale has saved something.
    public static MySonicData GetJointScale()
    {
        // Only the head key is checked, so if just the head was saved, both arrays come back
        // empty.
        if (!PlayerPrefs.HasKey(HeadJointScaleKey))
        {
            return null;
        }

        return new MySonicData()
        {
            headJointScale = PlayerPrefs.GetFloat(HeadJointScaleKey),
            baseJointScale = GetFloatArray(BaseJointScaleKey),
            feetJointScale = GetFloatArray(FeetJointScaleKey)
        };
    }

    public static void SetSonicColor(Color color)
    {
        PlayerPrefs.SetFloat(SonicColorKey + "_r", color.r);
        PlayerPrefs.SetFloat(SonicColorKey + "_g", color.g);
        PlayerPrefs.SetFloat(SonicColorKey + "_b", color.b);
        PlayerPrefs.SetFloat(SonicColorKey + "_a", color.a);
    }

    /// <summary>
    /// When nothing has been saved, every channel defaults to 1, which gives opaque white.
    /// </summary>
    public static Color GetSonicColor()
    {
        return new Color(PlayerPrefs.GetFloat(SonicColorKey + "_r", 1f),
                         PlayerPrefs.GetFloat(SonicColorKey + "_g", 1f),
                         PlayerPrefs.GetFloat(SonicColorKey + "_b", 1f),
                         PlayerPrefs.GetFloat(SonicColorKey + "_a", 1f));
    }

    private static void SetFloatArray(string key, float[] values)
    {
        // Saving three values and then two leaves the key for index 2 in place, but GetFloatArray
        // then reads only two.
        PlayerPrefs.SetInt(key + "_Count", values.Length);

        for (int i = 0; i < values.Length; i++)
        {
            PlayerPrefs.SetFloat(key + "_" + i, values[i]);
        }
    }

    private static float[] GetFloatArray(string key)
    {
        // GetInt gives 0 for a missing count key, which yields an empty array.
        float[] values = new float[PlayerPrefs.GetInt(key + "_Count")];

        for (int i = 0; i < values.Length; i++)
        {
            values[i] = PlayerPrefs.GetFloat(key + "_" + i, 1f);
        }

        return values;
    }
}
