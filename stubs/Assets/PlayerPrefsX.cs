// Stand-in for the PlayerPrefsX helper (bools and int arrays saved through PlayerPrefs).
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultValue;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    // saved as a comma-separated string
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            int[] items = new int[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                items[i] = defaultValue;
            }
            return items;
        }
        string text = PlayerPrefs.GetString(key);
        if (text == "")
        {
            return new int[0];
        }
        // Reads the comma-separated text that SetIntArray writes, whereas the real PlayerPrefsX
        // saves int arrays as Base64-encoded binary.
        return System.Array.ConvertAll(text.Split(','), int.Parse);
    }

    public static void SetIntArray(string key, int[] items)
    {
        PlayerPrefs.SetString(key, string.Join(",", items));
    }
}
