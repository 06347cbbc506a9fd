/*
 * Drives the home screen. On start it loads saved values, creates the purchase object from a
 * prefab once per process, hides reward buttons already claimed and applies the saved sound
 * setting. Its public methods are button handlers that open panels, toggle sound, grant a one-time
 * 50-coin reward before opening an external page, and show a rewarded video from whichever ad
 * source is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeManager : MonoBehaviour {
    public GameObject levelPanel;
    public GameObject rate_coins;
    public GameObject like_coins;
    public GameObject IAP_prefab;
    /// <summary>
    /// Static, so coming back to this scene later does not create a second purchase object.
    /// </summary>
    private static bool instantiated = false;
    public Text soundText;

	// Use this for initialization
	void Start () {
        GlobalValues.LoadData();
        if (!instantiated)
        {
            instantiated = true;
            GameObject iap = Instantiate(IAP_prefab);
            iap.name = "IAP";
        }

        if(GlobalValues.Like_us == 1)
        {
            like_coins.SetActive(false);
        }
        if(GlobalValues.Rate_us == 1)
        {
            rate_coins.SetActive(false);
        }
        
        // A Sound value of 0 means on, and a missing key also reads as 0, so sound starts on.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            soundText.text = "ON";
            AudioManager.Instance.OnSound();
        }
        else
        {
            soundText.text = "OFF";
            AudioManager.Instance.OffSound();
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void QuitGame()
    {
        Application.Quit();
    }

    public void ShowLevelPanel()
    {
        levelPanel.SetActive(true);
    }

    public void BackToHome()
    {
        levelPanel.SetActive(false);
    }

    public void ToggleSound()
    {
        if(PlayerPrefs.GetInt("Sound") == 0)
        {
            soundText.text = "OFF";
            AudioManager.Instance.OffSound();
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            soundText.text = "ON";
            AudioManager.Instance.OnSound();
            PlayerPrefs.SetInt("Sound", 0);
        }
    }

    public void RateUs()
    {
        // The flag is saved along with the coins, so the 50-coin reward is granted only the first
        // time; later taps just open the page.
        if(GlobalValues.Rate_us == 0)
        {
            GlobalValues.Rate_us = 1;
            GlobalValues.SaveData();
            rate_coins.SetActive(false);
            int coins = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", coins + 50);
            PlayerPrefs.Save();

        }
        Application.OpenURL(GlobalValues.rateUsLink);
    }

    public void LikeUs()
    {
        if(GlobalValues.Like_us == 0)
        {
            GlobalValues.Like_us = 1;
            GlobalValues.SaveData();
            like_coins.SetActive(false);
            int coins = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin", coins + 50);
            PlayerPrefs.Save();
        }
        Application.OpenURL("https://www.facebook.com/ExampleStudioPage/");
    }

    public void OnShop(GameObject panel)
    {
        panel.SetActive(!panel.activeInHierarchy);
    }

    /// <summary>
    /// Uses the second ad provider only when the first has no video ready.
    /// </summary>
    public void ShowVideoAds()
    {
        if (Unity_Ads.current.IsVideoReady())
        {
            Unity_Ads.current.ShowVideoAds();
        }
        else if (!Unity_Ads.current.IsVideoReady())
        {
            ChartboostExample.instance.ShowVideo();
        }
    }
}
