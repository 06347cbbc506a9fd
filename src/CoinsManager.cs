/*
 * Holds the in-app product identifiers, the coin amount and price label for each coin pack, and a
 * static handle to the most recently awakened instance, which survives scene loads. Other scripts
 * read the static IDs to start purchases.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections.Generic;
using Stores;

public class CoinsManager : MonoBehaviour
{
    public static List<string> InAppIDs = new List<string>()
    {
        "800coins",
        "2000coins",
        "5000coins",
        "10000coins"
    };

    /// <summary>
    /// Keys come from the same InAppIDs entries, so each pack's coin amount stays matched to its
    /// product ID even if the list is reordered; for example "2000coins" maps to 2000.
    /// </summary>
    public Dictionary<string, int> CoinsRate = new Dictionary<string, int>()
    {
        { InAppIDs[0], 800},
        { InAppIDs[1], 2000},
        { InAppIDs[2], 5000},
        { InAppIDs[3], 10000}
    };

    public Dictionary<string, string> CoinsPrice = new Dictionary<string, string>()
    {
        { InAppIDs[0], "1"},
        { InAppIDs[1], "2"},
        { InAppIDs[2], "3"},
        { InAppIDs[3], "5"}
    };

    public static string Unlock_Level_21_ID = "unlock21";
    public static string Unlock_Level_41_ID = "unlock41";
    public static string Unlock_Level_61_ID = "unlock61";
    public static string Unlock_Level_81_ID = "unlock81";
    public static string removeAdsID = "removeads";

    public static string removeAdsPrice = "0.99";

    public static CoinsManager This;

    private void Awake()
    {
        This = this;
        DontDestroyOnLoad(gameObject);

    }
}
