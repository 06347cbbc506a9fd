// Plain stand-ins for the Unity Ads and Chartboost ad networks, which cannot be reached here: no video
// ever loads (only a test sets one ready), and each show prints a line and is counted.
using UnityEngine;

namespace UnityEngine.Advertisements { }

public class Unity_Ads
{
    public static Unity_Ads current = new Unity_Ads();
    public bool videoReady;
    public int shown;

    public bool IsVideoReady() => videoReady;

    public void ShowVideoAds()
    {
        shown++;
        Debug.Log("Unity Ads video");
    }
}

public class ChartboostExample
{
    public static ChartboostExample instance = new ChartboostExample();
    public int shown;

    public void ShowVideo()
    {
        shown++;
        Debug.Log("Chartboost video");
    }
}
