// Plays the engine's part, since Unity and its scene files are not here: lays out each scene as it
// holds the game's objects, sends Start, Update and LateUpdate, and turns each typed line into a tap:
//   Object Method [argument]   the argument a whole number or another object's name, as OnClick passes it
//   load Scene                 loads a scene by name
// After each line it prints what changed on the screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Stores;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Keys are full paths such as "LevelPanel/Slot3/Star". Tap and Find resolve names here, so an
    /// unknown name throws KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, GameObject> scene = new Dictionary<string, GameObject>();
    /// <summary>
    /// Behaviours that have already had Start. Start is sent once per behaviour per layout.
    /// </summary>
    static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    /// <summary>
    /// The previous frame's snapshot. Frame compares against it so that only differences are
    /// printed.
    /// </summary>
    static Dictionary<string, string> screen = new Dictionary<string, string>();
    /// <summary>
    /// The scene last laid out. Tap compares it with loadedLevelName, so a tap whose method loads a
    /// scene also gets that scene laid out.
    /// </summary>
    static string laidOut;
    /// <summary>
    /// Built only on the first Home layout and handed to every later Home, so each Home gets the
    /// same object.
    /// </summary>
    static GameObject iapPrefab;

    public static void Main()
    {
        Console.Write(Tap("load Home"));
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Console.Write(Tap(line));
            }
            catch (Exception e) when (e is KeyNotFoundException || e is IndexOutOfRangeException)
            {
                // Reached for an empty line, "load" without a scene, or a name that is not in the
                // scene.
                Console.WriteLine("type: Object Method [argument], or load Scene");
            }
        }
    }

    /// <summary>Sends one typed line, runs a frame and returns what changed on the screen.</summary>
    public static string Tap(string line)
    {
        // RemoveEmptyEntries keeps repeated spaces from producing empty words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A third word is tried as a whole number first, then as an object name. "LevelPanel
        // LoadLevel 3" passes 3, and "Home OnShop StorePanel" passes the StorePanel object.
        if (words[0] == "load")
        {
            Application.LoadLevel(words[1]);
            // Clearing this forces a fresh layout even when the same scene is loaded again.
            laidOut = null;
        }
        else if (words.Length > 2)
            scene[words[0]].SendMessage(words[1], int.TryParse(words[2], out int number) ? number : scene[words[2]]);
        else
            scene[words[0]].SendMessage(words[1]);
        if (Application.loadedLevelName != laidOut)
            LayOut();
        // The frame runs after any layout, so newly built objects get their Start in the same tap.
        return Frame();
    }

    public static GameObject Find(string path) => scene[path];

    static void LayOut()
    {
        laidOut = Application.loadedLevelName;
        // With screen emptied, the first frame of a new scene reports every label and image, but
        // no " is" or " at" keys.
        scene.Clear();
        started.Clear();
        screen.Clear();
        // Any other scene name leaves the scene empty.
        if (laidOut == "Home")
            Home();
        else if (laidOut == "Game")
            Game();
    }

    static string Frame()
    {
        // The list is fixed before any call, so an object shown during this frame's Start or
        // Update runs from the next tap. Disabled behaviours and objects hidden through a parent
        // are skipped.
        var behaviours = new List<MonoBehaviour>();
        foreach (GameObject o in scene.Values)
            if (o.activeInHierarchy)
                behaviours.AddRange(Array.FindAll(o.GetComponents<MonoBehaviour>(), b => b.enabled));
        // Each phase reaches every behaviour before the next begins. For example,
        // CameraController.LateUpdate sees a position set in any Update.
        foreach (string method in new[] { "Start", "Update", "LateUpdate" })
            foreach (MonoBehaviour behaviour in behaviours)
                if (method != "Start" || started.Add(behaviour))
                    behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);

        var now = new Dictionary<string, string>();
        foreach (var (path, o) in scene)
        {
            // activeSelf is recorded even for objects under a hidden parent, so "LevelPanel/Slot1
            // is" reads shown while LevelPanel is hidden.
            now[path + " is"] = o.activeSelf ? "shown" : "hidden";
            // Hidden objects drop their position and content keys. A vanished key is not printed,
            // because only keys in now are checked.
            if (!o.activeInHierarchy)
                continue;
            now[path + " at"] = o.transform.position.ToString();
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            // Text takes precedence when an object carries both a Text and an Image.
            if (text != null && text.enabled)
                now[path + ":"] = text.text;
            else if (image != null && image.enabled)
                now[path + ":"] = image.sprite?.name;
        }
        var changes = new StringBuilder();
        foreach (var (key, value) in now)
            if (screen.TryGetValue(key, out string was) ? was != value : key.EndsWith(":"))
                changes.AppendLine(key + " " + value);
        // Replaced rather than merged, so content of a panel shown again is printed once more.
        screen = now;
        return changes.ToString();
    }

    static GameObject Add(string path, bool active = true)
    {
        // For "LevelPanel/Slot3/Star", the name becomes "Star" and the parent is
        // "LevelPanel/Slot3", which must already be added.
        int slash = path.LastIndexOf('/');
        var o = new GameObject(path.Substring(slash + 1));
        if (slash > 0)
            o.transform.SetParent(scene[path.Substring(0, slash)].transform);
        // Components are added after this call, so a hidden object's components still get Awake at
        // once.
        o.SetActive(active);
        // An earlier object under the same path is replaced in the map.
        return scene[path] = o;
    }

    static Text Label(string path, string text = "")
    {
        Text label = Add(path).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Passing null gives a sprite whose name is null, not a missing sprite.
    /// </summary>
    static GameObject Picture(string path, string sprite)
    {
        GameObject o = Add(path);
        o.AddComponent<Image>().sprite = Blank(sprite);
        return o;
    }

    static Sprite Blank(string name) => new Sprite { name = name };

    static void Music()
    {
        GameObject audio = Add("AudioManager");
        // The music source sits on the manager's own object. Both scenes build this object.
        audio.AddComponent<AudioManager>().mainMusic = audio.AddComponent<AudioSource>();
    }

    static void Home()
    {
        Music();
        if (iapPrefab == null)
        {
            iapPrefab = new GameObject("IAP");
            iapPrefab.AddComponent<CoinsManager>();
            iapPrefab.AddComponent<UnityInAppsIntegration>();
        }

        // Added hidden. The loop builds Slot1 to Slot20, each with a Text child and a Star image.
        LevelPanel levels = Add("LevelPanel", false).AddComponent<LevelPanel>();
        levels._itemList = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            string slot = "LevelPanel/Slot" + (i + 1);
            levels._itemList[i] = Picture(slot, null);
            Label(slot + "/Text");
            Picture(slot + "/Star", null);
        }
        levels.lockBg = Blank("lock");
        levels.openBg = Blank("open");
        levels.starBg = new[] { Blank("star1"), Blank("star2"), Blank("star3") };
        levels.loading = Add("LevelPanel/Loading", false);
        // With this value, the page label runs from 1/5 to 5/5.
        levels.maxPanelIndex = 4;
        levels.pageText = Label("LevelPanel/Page");

        StorePanel store = Add("StorePanel", false).AddComponent<StorePanel>();
        store.Upgrade_Store = Add("StorePanel/UpgradeStore");
        store.TotalCoins = Label("StorePanel/Coins");
        store.mushroom_qty = Label("StorePanel/Mushrooms");
        store.flower_qty = Label("StorePanel/Flowers");
        store.shield_qty = Label("StorePanel/Shields");
        store.brick_qty = Label("StorePanel/Bricks");

        // Added last, because AddComponent runs Awake before these fields are set. The fields then
        // point at objects already built.
        HomeManager home = Add("Home").AddComponent<HomeManager>();
        home.levelPanel = scene["LevelPanel"];
        home.IAP_prefab = iapPrefab;
        home.rate_coins = Picture("Home/RateCoins", "coins50");
        home.like_coins = Picture("Home/LikeCoins", "coins50");
        home.soundText = Label("Home/Sound");
    }

    static void Game()
    {
        GameObject player = Add("Player");
        // The tag lets CameraController.Start find the player.
        player.tag = "Player";
        player.transform.position = new Vector3(30, 1, 0);
        player.AddComponent<CharacterBehavior>();
        Music();
        // A view width of 20 puts the camera at x = 10 + 20/2 - 2.4 = 17.6 when the player is at x
        // 10.
        Add("Camera").AddComponent<CameraController>().CameraBounds = new Bounds(new Vector3(), new Vector3(20, 12, 0));
        GameObject background = Add("Background");
        background.AddComponent<SpriteRenderer>().sprite = Blank("sky");
        background.AddComponent<BackgroundManager>();
        UIManager ui = Add("UI").AddComponent<UIManager>();
        ui.heartText = Label("UI/Hearts", "3");
        ui.gameOverPanel = Add("UI/GameOver", false);
        // Added after UI, Camera and Background because its Awake looks them up with
        // FindObjectOfType.
        Add("GameManager").AddComponent<GameManager>();
        Add("LevelManager").AddComponent<LevelManager>().currentCheckPoint = new Vector3(10, 1, 0);
        Add("Ads").AddComponent<AdsControl>();
    }
}
