using UnityEngine;

public class AdsControl : MonoBehaviour {

    public static AdsControl Instance { get; private set; }

    void Awake () {
        Instance = this;
    }

    /// <summary>
    /// "RemoveAds" is 1 once the player has bought ad removal.
    /// </summary>
    public void showAds () {
        if (PlayerPrefs.GetInt ("RemoveAds") != 1)
        {
            Unity_Ads.current.ShowVideoAds ();
        }
    }
}
