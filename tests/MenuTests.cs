/*
 * Loads the Menu scene and checks the wallet, shop, ads, free reward, payments and scene loading
 * through UI state, PlayerPrefs and the captured log. DXAdTool plays every video to its end and
 * closes every interstitial at once, so ad callbacks run inside the call. A payment succeeds only
 * after a test sets AndroidJavaClass.answer to "paySuccess", and its result shows after a frame.
 * Each test starts from empty PlayerPrefs, so the first Load is a first start.
 */
using UnityEngine;
using Xunit;

public class MenuTests : World
{
    /// <summary>
    /// These are looked up on each access, so they follow a reload. Lock returns the lock overlay
    /// of one shop button.
    /// </summary>
    GameManager game => Find<GameManager>();
    ItemsShop shop => Find<ItemsShop>();
    PayManager pay => PayManager._instance;
    GameObject Lock(int item) => Find<ItemsShop>().buttonManager[item].Look;

    [Fact]
    public void FirstStartSavesDefaultsAndLaterStartShowsSavedProgressAndMapLock()
    {
        // On a first start, score 0 and 100 coins are saved and shown, and the map lock panel is
        // up.
        Load("Menu");
        Assert.Equal(("0", "100"), (game.scoretext.text, game.coinstext.text));
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.True(game.LockMapPanel.activeSelf);
        Assert.False(game.lockpannel.interactable);

        // With saved progress, the next start shows the saved values and the map is unlocked.
        PlayerPrefs.SetInt("score", 300);
        PlayerPrefs.SetInt("coins", 42);
        Load("Menu");
        Assert.Equal(("300", "42"), (game.scoretext.text, game.coinstext.text));
        Assert.False(game.LockMapPanel.activeSelf);
        Assert.True(game.lockpannel.interactable);
    }

    [Fact]
    public void WalletAddsAndPaysCoinsSavedAndShown()
    {
        Load("Menu");
        // GetCoins adds and Buyitems pays, and both save and show the result: 100 + 50 = 150, then
        // 150 − 30 = 120.
        game.GetCoins(50);
        Assert.Equal((150, "150"), (PlayerPrefs.GetInt("coins"), game.coinstext.text));
        game.Buyitems(30);
        Assert.Equal((120, "120"), (PlayerPrefs.GetInt("coins"), game.coinstext.text));
    }

    [Fact]
    public void VideoForCoinsPaysOnceTheVideoEndsOrAtOnceWithoutAdTool()
    {
        Load("Menu");
        // A finished video pays 500, so 100 becomes 600.
        game.onClickVideoGetCoin();
        Assert.Contains("DXAdTool: video played", log.ToString());
        Assert.Equal("600", game.coinstext.text);

        // The destroy takes effect after the frame. With no ad tool, the same call pays 500 at
        // once, giving 1100.
        Object.Destroy(DXAdTool.Instance.gameObject);
        Engine.Frame(step);
        game.onClickVideoGetCoin();
        Assert.Equal("1100", game.coinstext.text);
    }

    [Fact]
    public void RewardedAdOpensRewardPanelWithFiftyCoins()
    {
        Load("Menu");
        // A rewarded ad pays 50, so 100 becomes 150. The reward panel shows the large coin icon
        // and "50".
        Find<UnityAdsExample>().showunityrewardedAds();
        var ads = Find<AdsInitialize>();
        Assert.True(ads.panelReward.activeSelf);
        Assert.Equal(("Icon_Coins_Large", "50"), (ads.rewardManager.image.sprite.name, ads.rewardManager.text.text));
        Assert.Equal(150, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void InterstitialShowsUntilNoAdsIsBought()
    {
        Load("Menu");
        // The interstitial closes through DXAdTool's callback, which the log records.
        Find<AdsInitialize>().ShowInterstitial();
        Assert.Contains("Interstitial closed from: DXAdTool -> Resume Game", log.ToString());

        // After the no-ads purchase, the log is cleared so that only the second interstitial call
        // is checked, and it shows nothing.
        AndroidJavaClass.answer = "paySuccess";
        pay.clickbtn_noad();
        Engine.Frame(step);
        log.GetStringBuilder().Clear();
        Find<AdsInitialize>().ShowInterstitial();
        Assert.DoesNotContain("Interstitial", log.ToString());
    }

    [Fact]
    public void PlayingAMapSavesEnemiesAndLoadsOnceTheBarIsFull()
    {
        Load("Menu");
        var loader = Find<LoadScene>();
        // loadSmalMap saves the enemy count and opens the loading panel. After 1 s the bar is
        // partly full and the menu is still loaded. By 2.1 s the gameplay scene has replaced it.
        game.loadSmalMap(3);
        Assert.Equal(3, PlayerPrefs.GetInt("numberOfEnemies"));
        Assert.True(loader.panelLoadind.activeSelf);
        Run(1);
        Assert.InRange(loader.scrollbar.value, 0.3f, 0.99f);
        Assert.NotNull(Find<GameManager>());
        Run(1.1f);
        Assert.Null(Find<GameManager>());
        Assert.NotNull(Find<GamePlayManager>());

        string loaded = null;
        // This scene builder only records its name, so the test can see that loadGianMap loads
        // SWS_IslandDemo.
        Engine.scenes["SWS_IslandDemo"] = () => loaded = "SWS_IslandDemo";
        Load("Menu");
        game.loadGianMap(5);
        Run(3);
        Assert.Equal((5, "SWS_IslandDemo"), (PlayerPrefs.GetInt("numberOfEnemies"), loaded));
    }

    [Fact]
    public void ShopShowsPricesOwnedAndSelectedAndChoosingShowsOneCharacter()
    {
        Load("Menu");
        // Button 0 (a1) is owned from the start, so it has no lock and no price. Buttons 1 and 2
        // are locked, at 300 and 500.
        var a1 = shop.buttonManager[0];
        Assert.Equal(("300", "500"), (shop.buttonManager[1].price.text, shop.buttonManager[2].price.text));
        Assert.False(a1.Look.activeSelf || a1.price.gameObject.activeSelf);
        Assert.True(Lock(1).activeSelf);
        Assert.True(shop.items[0].character.activeSelf);

        // Selecting an unowned item shows only its character and offers purchase. Selecting owned
        // a1 offers select instead.
        shop.buttonManager[1].ButtonSelected();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(shop.items, i => i.character.activeSelf));
        Assert.True(shop.purshaseButton.activeSelf);
        Assert.False(shop.selelectButton.activeSelf);

        a1.ButtonSelected();
        Assert.True(shop.selelectButton.activeSelf);
        Assert.False(shop.purshaseButton.activeSelf);
    }

    [Fact]
    public void BuyingNeedsEnoughCoins()
    {
        Load("Menu");
        shop.buttonManager[1].ButtonSelected();
        // With 100 coins against a price of 300, the buy fails. It logs the expected message,
        // opens the get-coins panel and changes nothing.
        shop.BuyItem();
        Assert.Contains("钻石不足，购买失败", log.ToString());
        Assert.True(shop.PanelGetCoin.activeSelf);
        Assert.Equal((0, 100), (PlayerPrefs.GetInt("a2"), PlayerPrefs.GetInt("coins")));

        // With 600 coins the buy takes 300 and sets a2 to 1. It also shows the reward panel and
        // lifts the lock.
        game.GetCoins(500);
        shop.BuyItem();
        Assert.Equal((1, 300), (PlayerPrefs.GetInt("a2"), PlayerPrefs.GetInt("coins")));
        Assert.True(shop.PanelReward.activeSelf);
        Assert.Equal(("a2", "新角色"), (shop.rewardManager.image.sprite.name, shop.rewardManager.text.text));
        Assert.True(shop.selelectButton.activeSelf);
        Assert.False(Lock(1).activeSelf);
    }

    [Fact]
    public void EquippedCharacterIsTheOneShownInBattle()
    {
        Load("Menu");
        shop.buttonManager[1].ButtonSelected();
        // Equipping saves a1selected 0 and a2selected 1. The battle map's iItemsManager then shows
        // that same character.
        shop.selectitem();
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("a1selected"), PlayerPrefs.GetInt("a2selected")));

        Load("SMALLMAPPS");
        var items = Find<iItemsManager>().items;
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(items, i => i.character.activeSelf));
    }

    [Fact]
    public void UnlockingAllCharactersOwnsAndUnlocksThem()
    {
        Load("Menu");
        // Purchase4Characters sets each key a2 to a9 to 1 and unlocks the shop buttons.
        shop.Purchase4Characters();
        for (int i = 2; i <= 9; i++) Assert.Equal(1, PlayerPrefs.GetInt("a" + i));
        Assert.Equal(("characters", "解锁全部角色"), (shop.rewardManager.image.sprite.name, shop.rewardManager.text.text));
        Assert.False(Lock(1).activeSelf || Lock(2).activeSelf);
    }

    [Fact]
    public void ResetProgressMakesTheNextStartAFirstStart()
    {
        Load("Menu");
        game.GetCoins(400);
        // delet removes the "first" key. The next Load is therefore a first start, and coins reset
        // to 100 although 500 were held.
        shop.delet();
        Assert.False(PlayerPrefs.HasKey("first"));
        Load("Menu");
        Assert.Equal("100", game.coinstext.text);
    }

    [Fact]
    public void FreeRewardWaitsSpongtimeSecondsFromTheSavedTime()
    {
        Load("Menu");
        var free = Find<RManager>();
        // With no saved time, the countdown shows a full hour and the button stays disabled.
        Assert.Equal("01:00:00", free.timespong.text);
        Assert.True(free.timespong.enabled);
        Assert.False(free.spong.interactable);

        // The time is saved as DateTime ticks in a string. Saving two hours ago makes the reward
        // available and hides the countdown.
        PlayerPrefs.SetString("time", (System.DateTime.Now.Ticks - System.TimeSpan.TicksPerHour * 2).ToString());
        Load("Menu");
        free = Find<RManager>();
        Assert.True(free.spong.interactable);
        Assert.False(free.timespong.enabled);

        // ResetReward starts the wait again, which shows after a frame.
        free.ResetReward();
        Engine.Frame(step);
        Assert.False(free.spong.interactable);
    }

    [Fact]
    public void RemoveAdsIsUnpaidFromTheStandInAndAppliesOnlyWhenPaid()
    {
        Load("Menu");
        // Without a success answer the payment fails. A second click while the first is pending
        // logs the re-enter message. After the frame a failure toast appears, the button stays and
        // pay_noad is not saved.
        pay.clickbtn_noad();
        pay.clickbtn_noad();
        Assert.Contains("exit the game and re-enter", log.ToString());
        Engine.Frame(step);
        Assert.Contains("toast: 购买失败", log.ToString());
        Assert.Equal((true, false), (pay.adbtn.activeSelf, PlayerPrefs.HasKey("pay_noad")));

        // With isGuoNei set, noads_pay is used, and a second Pay during a payment logs the
        // in-progress message.
        ADManager._instance.isGuoNei = true;
        Find<noads_pay>().Pay();
        Find<noads_pay>().Pay();
        Assert.Contains("在支付过程中", log.ToString());
        Engine.Frame(step);

        // A successful payment saves pay_noad = 1. It also hides the button and tip and removes
        // both no-ads buttons.
        AndroidJavaClass.answer = "paySuccess";
        pay.click_showpay();
        pay.clickbtn_noad();
        Engine.Frame(step);
        Assert.Equal((1, false, false), (PlayerPrefs.GetInt("pay_noad"), pay.adbtn.activeSelf, pay.noadtip.activeSelf));
        Assert.Null(GameObject.Find("NoAdsButton") ?? GameObject.Find("NoAdsPayButton"));
    }

    [Fact]
    public void RemoveAdsButtonAndTip()
    {
        Load("Menu");
        // click_showpay opens the tip and click_colsepaytip closes it. showRemoveAdBt shows the
        // button again after hideRemoveAdBt.
        pay.click_showpay();
        Assert.True(pay.noadtip.activeSelf);
        pay.click_colsepaytip();
        Assert.False(pay.noadtip.activeSelf);
        pay.hideRemoveAdBt();
        pay.showRemoveAdBt();
        Assert.True(pay.adbtn.activeSelf);

        // LoadScene is called without a frame so that isGuoNei is set before the first frame. That
        // frame then hides the button.
        Engine.Reset();
        Engine.LoadScene("Menu");
        Find<ADManager>().isGuoNei = true;
        Engine.Frame(step);
        Assert.False(pay.adbtn.activeSelf);

        Engine.Reset();
        // With pay_noad saved, showRemoveAdBt keeps the button hidden.
        PlayerPrefs.SetInt("pay_noad", 1);
        Load("Menu");
        pay.showRemoveAdBt();
        Assert.False(pay.adbtn.activeSelf);
        Assert.Null(GameObject.Find("NoAdsButton") ?? GameObject.Find("NoAdsPayButton"));
    }

    [Fact]
    public void StoreOrdersApplyNoAdsOrReachTheRegisteredCallback()
    {
        Load("Menu");
        int delivered = -1;
        // An order that succeeds before any callback is registered is delivered when one
        // registers. Later orders go straight to the callback.
        pay.orderSuccess("7");
        pay.register_ordercb(id => delivered = id);
        Assert.Equal(7, delivered);
        pay.register_ordercb(id => delivered = id);
        pay.orderSuccess("5");
        Assert.Equal(5, delivered);
        // Order 0 is no-ads itself: it saves pay_noad and hides the button.
        pay.orderSuccess("0");
        Assert.Equal((1, false), (PlayerPrefs.GetInt("pay_noad"), pay.adbtn.activeSelf));

        // Order 3, left pending by orderCrash, survives destroying the manager and reloading. It
        // is delivered once a callback is registered.
        pay.pay(3, 0.99f, "gold", () => { });
        pay.orderCrash();
        Object.Destroy(pay.gameObject);
        Engine.Frame(step);
        Load("Menu");
        pay.register_ordercb(id => delivered = id);
        Assert.Equal(3, delivered);
    }

    [Fact]
    public void RateUsOpensTheStorePage()
    {
        Load("Menu");
        // OpenUrl opens the store page for Application.identifier, which the log records.
        Find<RateUs>().OpenUrl();
        Assert.Contains("OpenURL market://details?id=" + Application.identifier, log.ToString());
    }

    [Fact]
    public void CursorIsFreeInMenus()
    {
        // Loading the menu makes a hidden, locked cursor visible and free again.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        Load("Menu");
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }
}
