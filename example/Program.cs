/*
 * Drives the game without a screen: it registers the scenes, loads the menu and plays one scripted
 * session through the shop, ads, remove-ads, map loading, a battle, the map keys and a win,
 * running frames between steps. Each call reaches the first matching component among the active
 * objects, so step order matters: the map's objects exist only once the loading loop has ended.
 */
using System.Linq;
using ControlFreak2;
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;

// Starts the menu and plays one round, printing after each step what the screen shows.
public static class Program
{
    /// <summary>
    /// Seconds per frame: 0.02 gives 50 frames a second, so Run(250) covers 5 s and Run(125) covers
    /// 2.5 s.
    /// </summary>
    const float step = 0.02f;

    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Menu");
        // One frame gives the new objects their Awake, Start and first Update before anything is
        // read.
        Run(1);
        Show("menu");

        var shop = Object.FindObjectOfType<ItemsShop>();
        // Index 1 is the a2 button, because the buttons follow the item order a1, a2, a3 that
        // Scenes builds.
        shop.buttonManager[1].ButtonSelected();
        shop.BuyItem();
        Show("a2 chosen and bought with too few coins");

        Object.FindObjectOfType<GameManager>().onClickVideoGetCoin();
        shop.BuyItem();
        shop.selectitem();
        Show("video watched for coins, a2 bought and equipped");

        Object.FindObjectOfType<UnityAdsExample>().showunityrewardedAds();
        Object.FindObjectOfType<AdsInitialize>().ShowInterstitial();
        Object.FindObjectOfType<RateUs>().OpenUrl();
        Show("rewarded ad, interstitial and rate us");

        Object.FindObjectOfType<PayManager>().clickbtn_noad();
        Run(1);
        Show("remove-ads pressed");

        Object.FindObjectOfType<GameManager>().loadSmalMap(3);
        var bar = Object.FindObjectOfType<LoadScene>().scrollbar;
        // Advances one frame at a time until the map scene's GamePlayManager exists, and prints
        // the loading slider every 25th frame, which is 0.5 s.
        for (int i = 0; Object.FindObjectOfType<GamePlayManager>() == null; i++)
        {
            if (i % 25 == 0) System.Console.WriteLine("loading " + bar.value.ToString("0.00"));
            Run(1);
        }
        Show("small map loaded");

        Object.FindObjectOfType<SpawnEnemies>().StartBattle();
        Run(250);
        foreach (var enemy in Object.FindObjectsOfType<Actor>())
            System.Console.WriteLine("enemy " + enemy.Side + " at " + enemy.transform.position);
        var player = GameObject.Find("Player");
        Show("battle started, player at " + player.transform.position);

        // Calls OnTriggerEnter on the medkit's scripts with the player's collider, as a physics
        // contact would.
        GameObject.Find("Medkit").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Run(1);
        Show("walked into the medkit: health " + player.GetComponent<CharacterHealth>().Health);

        var camera = GameObject.Find("MapCamera").transform;
        // The key is held for two frames, then the set is emptied so that later frames do not see
        // it as still held.
        CF2Input.held.Add(KeyCode.Alpha1);
        Run(2);
        Show("key 1: big map, camera at " + camera.position);
        CF2Input.held.Clear();
        CF2Input.held.Add(KeyCode.Alpha2);
        Run(2);
        CF2Input.held.Clear();
        Show("key 2: minimap, camera at " + camera.position);

        var play = Object.FindObjectOfType<GamePlayManager>();
        for (int i = 0; i < 3; i++) play.addKilled();
        Show("all enemies killed");
        Run(125);
        Show("2.5 s later");

        Engine.LoadScene("Menu");
        Run(1);
        Show("back in the menu");
    }

    static void Run(int frames) => Engine.Frames(frames, step);

    static void Show(string title)
    {
        System.Console.WriteLine("== " + title);
        // Lists only enabled texts that have something in them, on objects that are active in the
        // hierarchy.
        foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
            System.Console.WriteLine("   " + text.gameObject.name + ": " + text.text);
        // A panel counts as open when its object is active, because the search skips inactive
        // objects.
        var panels = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).Where(n => n.EndsWith("Panel"));
        System.Console.WriteLine("   open: " + string.Join(", ", panels));
    }
}
