/*
 * Drives the game through Program.Tap and checks saved ints, labels, sprites and shown flags, as a
 * player's taps would change them. Every test starts from Home, which wipes PlayerPrefs and resets
 * the shared statics, because scene, ads, store and preferences all live in static state. For the
 * same reason tests run one at a time.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test taps the game through the example host, as a player would.</summary>
public class GameTests
{
    static string Tap(string line) => Program.Tap(line);

    /// <summary>
    /// This is activeSelf, so a child reads shown even while its parent is hidden.
    /// </summary>
    static bool Shown(string path) => Program.Find(path).activeSelf;

    /// <summary>
    /// A key never set reads 0.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key);

    /// <summary>An enabled label's text, else null.</summary>
    static string Text(string path)
    {
        Text text = Program.Find(path).GetComponent<Text>();
        return text.enabled ? text.text : null;
    }

    /// <summary>An enabled image's sprite name, else null.</summary>
    static string Sprite(string path)
    {
        Image image = Program.Find(path).GetComponent<Image>();
        return image.enabled ? image.sprite.name : null;
    }

    /// <summary>A run with only these values stored, no video ready and an unpaid store, at Home.</summary>
    static void Home(params (string key, int value)[] stored)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in stored)
            PlayerPrefs.SetInt(key, value);
        // These statics outlive scene loads and earlier tests, so they are zeroed by hand.
        GlobalValues.Rate_us = GlobalValues.Like_us = GlobalValues.mushrooms = GlobalValues.flowers = GlobalValues.shields = GlobalValues.unhide_bricks = 0;
        AppStore.answerPaid = false;
        Unity_Ads.current.videoReady = false;
        // load also clears the host's layout, so Home is rebuilt even when it is already loaded.
        Tap("load Home");
    }

    static void Game(params (string key, int value)[] stored)
    {
        Home(stored);
        Tap("Home ShowLevelPanel");
        // Slot index 1 on the first page. Level 1 is unlocked because opening the panel stores
        // Level 1.
        Tap("LevelPanel LoadLevel 1");
    }

    [Fact]
    public void HomeStartLoadsSavedValuesOnceAndAppliesSound()
    {
        Home(("Rate_us", 1), ("Sound", 1));
        CoinsManager iap = CoinsManager.This;
        // Rate_us 1 hides the rate reward, and Sound 1 means sound is off: the label reads OFF and
        // the volume is 0.
        Assert.Equal((false, true, "OFF", 0f), (Shown("Home/RateCoins"), Shown("Home/LikeCoins"), Text("Home/Sound"), AudioListener.volume));
        Tap("load Home");
        // Reloading Home keeps the same CoinsManager, named plainly "IAP".
        Assert.Same(iap, CoinsManager.This);
        Assert.Equal("IAP", iap.gameObject.name);
    }

    [Fact]
    public void ToggleSoundFlipsLabelVolumeAndSetting()
    {
        Home();
        Tap("Home ToggleSound");
        Assert.Equal(("OFF", 0f, 1), (Text("Home/Sound"), AudioListener.volume, Pref("Sound")));
        Tap("Home ToggleSound");
        Assert.Equal(("ON", 1f, 0), (Text("Home/Sound"), AudioListener.volume, Pref("Sound")));
    }

    [Fact]
    public void RateAndLikeRewardOnceAndOpenTheLinkEveryTap()
    {
        Home();
        var output = new StringWriter();
        System.Console.SetOut(output);
        Tap("Home RateUs");
        Tap("Home RateUs");
        // 50 coins the first time, and none on the second tap.
        Assert.Equal((50, false), (Pref("Coin"), Shown("Home/RateCoins")));
        Tap("Home LikeUs");
        Tap("Home LikeUs");
        Assert.Equal((100, false), (Pref("Coin"), Shown("Home/LikeCoins")));
        // Five pieces means four OpenURL lines, one for each tap.
        Assert.Equal(5, output.ToString().Split("OpenURL").Length);
    }

    [Fact]
    public void VideoAdsFallBackToChartboost()
    {
        Home();
        int unity = Unity_Ads.current.shown, chartboost = ChartboostExample.instance.shown;
        // No video is ready, so this tap goes to Chartboost. The next tap, with a video ready,
        // goes to Unity Ads.
        Tap("Home ShowVideoAds");
        Unity_Ads.current.videoReady = true;
        Tap("Home ShowVideoAds");
        Assert.Equal((unity + 1, chartboost + 1), (Unity_Ads.current.shown, ChartboostExample.instance.shown));
    }

    [Fact]
    public void HomeOpensAndClosesLevelPanelAndStore()
    {
        Home(("Coin", 420));
        Tap("Home ShowLevelPanel");
        Assert.True(Shown("LevelPanel"));
        Tap("Home BackToHome");
        Assert.False(Shown("LevelPanel"));
        // OnShop gets the panel as its argument. The first tap shows the panel and prints its
        // balance label.
        Assert.Contains("StorePanel/Coins: 420", Tap("Home OnShop StorePanel"));
        Tap("Home OnShop StorePanel");
        Assert.False(Shown("StorePanel"));
    }

    [Fact]
    public void SlotsShowLockOpenNumberAndStars()
    {
        Home(("Star1", 3), ("Star2", 1));
        Tap("Home ShowLevelPanel");
        Assert.Equal(1, Pref("Level"));
        // Star1 3 picks star3. Slot2 is locked, with its number and star disabled, so both read
        // null.
        Assert.Equal(("open", "1", "star3"), (Sprite("LevelPanel/Slot1"), Text("LevelPanel/Slot1/Text"), Sprite("LevelPanel/Slot1/Star")));
        Assert.Equal(("lock", null, null), (Sprite("LevelPanel/Slot2"), Text("LevelPanel/Slot2/Text"), Sprite("LevelPanel/Slot2/Star")));
        Assert.Equal("1/5", Text("LevelPanel/Page"));

        PlayerPrefs.SetInt("Level", 3);
        Tap("LevelPanel NextPanel");
        Tap("LevelPanel PrePanel");
        // After a page round trip with Level 3, Slot2 shows star1, and Slot3 is open with no star
        // because Star3 is 0.
        Assert.Equal(("star1", "open", null), (Sprite("LevelPanel/Slot2/Star"), Sprite("LevelPanel/Slot3"), Sprite("LevelPanel/Slot3/Star")));
    }

    [Fact]
    public void NextAndPrePanelStayWithinThePages()
    {
        Home(("Level", 25));
        Tap("Home ShowLevelPanel");
        // On the first page, PrePanel stays at 1/5.
        Tap("LevelPanel PrePanel");
        Assert.Equal("1/5", Text("LevelPanel/Page"));
        Tap("LevelPanel NextPanel");
        // Page two starts at level 21, so Slot5 reads 25 and Slot6, level 26, is locked at Level
        // 25.
        Assert.Equal(("2/5", "25", "lock"), (Text("LevelPanel/Page"), Text("LevelPanel/Slot5/Text"), Sprite("LevelPanel/Slot6")));
        // Four taps where three reach the last page, checking that 5/5 is the limit.
        for (int i = 0; i < 4; i++)
            Tap("LevelPanel NextPanel");
        Assert.Equal("5/5", Text("LevelPanel/Page"));
    }

    [Fact]
    public void LoadLevelStartsOnlyAnUnlockedLevel()
    {
        Home(("Level", 23));
        Tap("Home ShowLevelPanel");
        Tap("LevelPanel NextPanel");
        GameObject loading = Program.Find("LevelPanel/Loading");
        // On page two, index 4 is level 24, above the unlocked 23, so nothing loads.
        Tap("LevelPanel LoadLevel 4");
        Assert.Equal((0, "Home", false), (Pref("CurrentLevel"), Application.loadedLevelName, loading.activeSelf));
        Tap("LevelPanel LoadLevel 3");
        // Index 3 on page two is level 23. The Loading object is still referenced after Home's
        // objects are dropped.
        Assert.Equal((23, "Game", true), (Pref("CurrentLevel"), Application.loadedLevelName, loading.activeSelf));
        Assert.True(Shown("Player"));
    }

    [Fact]
    public void StoreShowsBalanceAndCountsEveryFrame()
    {
        Home(("Coin", 700), ("shields", 1), ("unhide_bricks", 2));
        Tap("Home OnShop StorePanel");
        // Item counts read "Total : n", and unset flowers show 0.
        Assert.Equal(("700", "Total : 0", "Total : 1", "Total : 2"), (Text("StorePanel/Coins"), Text("StorePanel/Flowers"), Text("StorePanel/Shields"), Text("StorePanel/Bricks")));
        PlayerPrefs.SetInt("Coin", 5);
        Tap("StorePanel OnCoins_Close");
        // The coin label refreshes each frame, so a value set outside the store shows after any
        // tap.
        Assert.Equal("5", Text("StorePanel/Coins"));
    }

    [Fact]
    public void UpgradesCostTheirPriceAndNeedEnoughCoins()
    {
        Home(("Coin", 1649));
        Tap("Home OnShop StorePanel");
        foreach (int type in new[] { 0, 1, 2, 3, 4, 5, 9, 0 })
            Tap("StorePanel OnBuyUpgrade " + type);
        Assert.Equal((149, 2, 2, 2, 2), (Pref("Coin"), Pref("mushrooms"), Pref("flowers"), Pref("shields"), Pref("unhide_bricks")));
        Assert.Equal(("149", "Total : 2"), (Text("StorePanel/Coins"), Text("StorePanel/Mushrooms")));
    }

    [Fact]
    public void MarketGrantsProductsOnlyWhenPaid()
    {
        Home(("Level", 50));
        Tap("Home OnShop StorePanel");
        // With the store answering unpaid, no product grants anything.
        for (int type = 0; type <= 8; type++)
            Tap("StorePanel OnBuyFromMarket " + type);
        Assert.Equal((0, 50, 0), (Pref("Coin"), Pref("Level"), Pref("RemoveAds")));

        AppStore.answerPaid = true;
        foreach (int type in new[] { 1, 4, 8, 9 })
            Tap("StorePanel OnBuyFromMarket " + type);
        // Paid packs total 2000 coins. Level stays 50 because the unlock bought is below it, and
        // ad removal sets RemoveAds.
        Assert.Equal((2000, 50, 1), (Pref("Coin"), Pref("Level"), Pref("RemoveAds")));
        Tap("StorePanel OnBuyFromMarket 7");
        // The level-81 unlock raises 50 to 81.
        Assert.Equal(81, Pref("Level"));
    }

    [Fact]
    public void StoreClosesAndReturnsToTheUpgradePage()
    {
        Home();
        Tap("Home OnShop StorePanel");
        // Hidden by hand, so the next tap shows OnCoins_Close bringing the upgrade page back.
        Program.Find("StorePanel/UpgradeStore").SetActive(false);
        Tap("StorePanel OnCoins_Close");
        Assert.True(Shown("StorePanel/UpgradeStore"));
        Tap("StorePanel OnClose");
        Assert.False(Shown("StorePanel"));
    }

    [Fact]
    public void DeathWithHeartsLeftRespawnsAtTheCheckpoint()
    {
        Game();
        int ads = Unity_Ads.current.shown;
        Transform player = Program.Find("Player").transform;
        SpriteRenderer background = Program.Find("Background").GetComponent<SpriteRenderer>();
        background.sprite = new Sprite { name = "cave" };
        player.localScale = new Vector3(2, 2, 1);

        // The first death of three hearts leaves two and shows one ad. Background, position, scale
        // and music then go back: the camera sits at 10 + 20/2 - 2.4 = 17.6.
        Tap("LevelManager KillPlayer");
        Assert.Equal(("2", ads + 1, "sky"), (Text("UI/Hearts"), Unity_Ads.current.shown, background.sprite.name));
        Assert.Equal((true, "(10.0, 1.0, 0.0)", "(1.0, 1.0, 1.0)"), (Shown("Player"), player.position.ToString(), player.localScale.ToString()));
        Assert.Equal((17.6f, true, false), (Program.Find("Camera").transform.position.x, GameManager._camera.FollowsPlayer, AudioManager.Instance.mainMusic.mute));
        // A second death costs a heart but shows no further ad.
        Tap("LevelManager KillPlayer");
        Assert.Equal(("1", ads + 1), (Text("UI/Hearts"), Unity_Ads.current.shown));

        // With RemoveAds 1, a death at two hearts shows no ad.
        Game(("RemoveAds", 1));
        Tap("LevelManager KillPlayer");
        Assert.Equal(ads + 1, Unity_Ads.current.shown);
    }

    [Fact]
    public void LastDeathEndsTheGame()
    {
        Game();
        for (int i = 0; i < 3; i++)
            Tap("LevelManager KillPlayer");
        // The third death shows GameOver, stops time and leaves the player hidden. Starting a new
        // game sets the time scale back to 1.
        Assert.Equal((true, 0f, false), (Shown("UI/GameOver"), Time.timeScale, Shown("Player")));
        Game();
        Assert.Equal(1f, Time.timeScale);
    }
}
