/*
 * Keeps the rating and like flags and the four power-up counts as static ints that every scene
 * shares, and saves them to PlayerPrefs under keys named after each field.
 */
using UnityEngine;

public class GlobalValues : MonoBehaviour {

    public static int Rate_us = 0;
    public static int Like_us = 0;

    public static int mushrooms = 0;
    public static int flowers = 0;
    public static int shields = 0;
    public static int unhide_bricks = 0;
    
    public static string rateUsLink = "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;

    public static void SaveData()
    {
        PlayerPrefs.SetInt("Rate_us", Rate_us);
        PlayerPrefs.SetInt("Like_us", Like_us);

        PlayerPrefs.SetInt("mushrooms", mushrooms);
        PlayerPrefs.SetInt("flowers", flowers);
        PlayerPrefs.SetInt("shields", shields);
        PlayerPrefs.SetInt("unhide_bricks", unhide_bricks);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each read falls back to the field's current value, so a key that was never saved leaves the
    /// in-memory count unchanged instead of zeroing it.
    /// </summary>
    public static void LoadData()
    {
        Rate_us = PlayerPrefs.GetInt("Rate_us", Rate_us);
        Like_us = PlayerPrefs.GetInt("Like_us", Like_us);

        mushrooms = PlayerPrefs.GetInt("mushrooms", mushrooms);
        flowers = PlayerPrefs.GetInt("flowers", flowers);
        shields = PlayerPrefs.GetInt("shields", shields);
        unhide_bricks = PlayerPrefs.GetInt("unhide_bricks", unhide_bricks);
    }
}
