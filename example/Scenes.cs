/*
 * Builds each scene's objects in code: Register maps scene names to builder methods, and
 * Engine.LoadScene clears the old root objects before it calls the builder. Each builder creates
 * objects, adds components and fills the public fields the scripts read, so one reward panel or
 * GameManager is shared by several scripts. Objects that are made inactive stay out of the frame
 * loop and out of every search until a script turns them on. Everything goes through the Make and
 * Add helpers.
 */
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;

// The host's part of the scene files: makes each scene's objects with the inspector fields the scripts read.
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Menu"] = Menu;
        // Both map scene names build the same map.
        Engine.scenes["SMALLMAPPS"] = Map;
        Engine.scenes["SWS_IslandDemo"] = Map;
    }

    static void Menu()
    {
        Add<cursor>("Cursor");
        Add<DXAdTool>("DXAdTool");
        Add<ADManager>("ADManager");
        // The loader is built again in each scene because LoadScene removes every root object that
        // was not kept, and the previous loader goes with them.
        Loader();

        // The panel starts inactive, so RewardManager, which sits under it, gets no Awake, Start
        // or Update and is missed by FindObjectOfType until the panel is switched on.
        var panelReward = Make("RewardPanel", null, false);
        var reward = Add<RewardManager>("RewardManager", panelReward.transform);
        reward.image = Add<Image>("RewardImage", panelReward.transform);
        reward.text = Add<Text>("RewardText", panelReward.transform);

        var game = Add<GameManager>("GameManager");
        game.LockMapPanel = Make("LockMapPanel");
        game.lockpannel = Add<Button>("BigMapButton");
        game.scoretext = Add<Text>("Score");
        game.coinstext = Add<Text>("Coins");

        var ads = Add<AdsInitialize>("AdsInitialize");
        ads.panelReward = panelReward;
        ads.rewardManager = reward;
        ads.gameManager = game;
        Add<UnityAdsExample>("UnityAdsExample");

        var shop = Add<ItemsShop>("ItemsShop");
        shop.rewardManager = reward;
        shop.PanelReward = panelReward;
        shop.PanelGetCoin = Make("GetCoinsPanel", null, false);
        shop.purshaseButton = Make("PurchaseButton");
        shop.selelectButton = Make("SelectButton");
        shop.PurchaseCharacters = Add<Image>("UnlockAllButton");
        // Characters gives a1 free, owned and selected, with a2 at 300 and a3 at 500 not owned.
        // The button array has one entry per item, in the same order.
        shop.items = Characters();
        shop.buttonManager = new ButtonManager[shop.items.Length];
        for (int i = 0; i < shop.items.Length; i++)
        {
            // Button names come from the item names, for example "a2Button" with "a2Price" under
            // it.
            var button = shop.buttonManager[i] = Add<ButtonManager>(shop.items[i].name + "Button");
            button.shop = shop;
            button.Look = Make("Lock", button.transform);
            button.price = Add<Text>(shop.items[i].name + "Price", button.transform);
            button.image = Add<Image>("Image", button.transform);
        }

        var free = Add<RManager>("RManager");
        free.spong = Add<Button>("FreeRewardButton");
        free.timespong = Add<Text>("FreeRewardTime");
        free.spongtime = 3600;
        Add<RateUs>("RateUs");

        var pay = Add<PayManager>("PayManager");
        // The canvas and its children hang under PayManager, so removing PayManager's object also
        // removes them, because Remove walks the children.
        var canvas = Make("Canvas", pay.transform).transform;
        Make("PayTest", canvas);
        pay.adbtn = Make("RemoveAdsButton", canvas);
        pay.noadtip = Make("NoAdsTipPanel", canvas, false);
        Add<noads_pay>("NoAdsPayButton");
        Add<bingOtherNoadBtn>("NoAdsButton");
    }

    static void Map()
    {
        var player = Make("Player");
        // The tag is set as well as the name, so the player can be found by either one.
        player.tag = "Player";
        player.AddComponent<Collider>();
        var health = player.AddComponent<CharacterHealth>();
        health.MaxHealth = 1000;
        // Health starts 300 below MaxHealth, so any healing shows up in the value Program prints.
        health.Health = 700;

        var play = Add<GamePlayManager>("GamePlayManager");
        play.input = Make("Input");
        play.WinPanel = Make("WinPanel", null, false);
        play.finishPanel = Make("FinishPanel", null, false);
        play.enemiesAlive = Add<Text>("EnemiesAlive");
        play.enemiesMax = Add<Text>("EnemiesMax");
        play.Killed1 = Add<Text>("Killed");
        play.playerKilled = Add<Text>("PlayerKilled");
        play.coinstext = Add<Text>("CoinsEarned");
        play.scoretext = Add<Text>("ScoreEarned");

        // The enemy template is inactive, so its own scripts never run and searches skip it. Copy
        // keeps activeSelf, so copies made from it also start inactive unless a script turns them
        // on.
        var enemy = Make("Enemy", null, false);
        enemy.AddComponent<Actor>();
        enemy.AddComponent<CharacterMotor>();
        enemy.AddComponent<CharacterHealth>();
        var look = enemy.AddComponent<choosecharacter>();
        // The torso and cloth objects are active themselves, but they count as inactive while the
        // template above them is inactive.
        look.characters = new[] { Make("Torso1", enemy.transform), Make("Torso2", enemy.transform) };
        look.cloats = new[] { Make("Cloth1", enemy.transform), Make("Cloth2", enemy.transform) };
        var spawn = Add<SpawnEnemies>("SpawnEnemies");
        spawn.EnemyPrefabs = new[] { enemy };
        spawn.MyPlayer = player.transform;

        var map = Add<MapManager>("MapManager");
        map.Player = player;
        map.Camera = Make("MapCamera");

        var zone = Add<safezone>("SafeZone");
        zone.transform.localScale = new Vector3(400, 1, 400);
        // The zones get smaller one after another: the safe zone has scale 400, then Zone1 200,
        // then Zone2 80.
        zone.transformtone = new[] { Zone("Zone1", 200), Zone("Zone2", 80) };
        zone.speed = 0.05f;
        zone.audiosiren = Add<AudioSource>("Siren");
        zone.text = Add<Text>("ZoneTime");
        zone.startcounting = true;

        Add<Medical>("Medkit");
        Add<Destroy>("KillZone");
        Add<Spin>("Pickup");
        // Characters runs again here, so the map's list holds its own new a1 to a3 objects; the
        // menu's copies were removed with the menu scene.
        Add<iItemsManager>("iItemsManager").items = Characters();
        Loader();
    }

    static void Loader()
    {
        var loader = Add<LoadScene>("LoadScene");
        loader.panelLoadind = Make("LoadingPanel", null, false);
        loader.scrollbar = Add<Slider>("LoadingBar", loader.panelLoadind.transform);
        loader.m_Text = Add<Text>("LoadingText", loader.panelLoadind.transform);
    }

    /// <summary>
    /// An owned value of 1 sets both shipped and selected, so only a1 starts bought and equipped.
    /// </summary>
    static Items[] Characters() => new[] { Item("a1", 0, 1), Item("a2", 300, 0), Item("a3", 500, 0) };

    static Items Item(string name, int price, int owned) =>
        new Items { name = name, price = price, shipped = owned, selected = owned, character = Make(name) };

    static Transform Zone(string name, float size)
    {
        var zone = Make(name, null, false).transform;
        zone.localScale = new Vector3(size, 1, size);
        return zone;
    }

    /// <summary>
    /// A new GameObject enters the engine's object list as soon as it is made. With a null parent
    /// it is a root object, and the next LoadScene removes it.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Every component gets its own object, named after its role, so GameObject.Find can reach it
    /// by that name.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new() =>
        Make(name, parent).AddComponent<T>();
}
