/*
 * Drives the shop UI built from a hand-made "Shop" view prefab: page changes by arrows, dots and
 * manager calls, slot display and equipping, the random unlock purchase and the ad reward. Boot
 * registers UI and skin settings and builds the ShopSettings and coin currency kept in the static
 * s_settings and s_coins, which tests read back to inspect items and money; those fields are valid
 * only after Boot, and each Boot replaces them. Show wraps Boot, adds money, shows the view and
 * lets 0.5 s pass so the opening animations settle. Small helpers read private fields by name to
 * check arrows, dots, costs and unlocked counts.
 */
using System.Collections.Generic;
using System.Linq;
using MelreRen;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Shop pages, item slots, random unlock and the ad reward (issue 15).
public class ShopTests
{
    private static ShopSettings s_settings;
    private static GCurrency s_coins;

    /// <summary>
    /// Reflection read of a private field by name, cast to T; throws if the field's value has
    /// another type.
    /// </summary>
    private static T Get<T>(object target, string field) => (T)TestHost.Field(target, field).GetValue(target);

    private static GameObject Ui(string name, Transform parent)
    {
        // UI objects need a RectTransform; SetParent with worldPositionStays false keeps the local
        // layout values under the new parent.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    private static TMP_Text Label(GameObject go, string text)
    {
        var label = go.AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    // A "Shop" view prefab: 2 pages of 3 skins sharing one bottom panel (the random unlock button),
    // both arrows, a dot list and the ad button; the scene's controller hands out the same settings.
    private static void Boot() => TestHost.Boot(() =>
        new GameObject("Controller").AddComponent<MelreRenController>().ShopSettings = s_settings, assets: () =>
    {
        // Templates live under an inactive parent so none of them wakes while being wired.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var slotGo = Ui("Slot", prefabs.transform);
        var slot = slotGo.AddComponent<ShopUIItemSlotSprite>();
        var icon = Ui("Icon", slotGo.transform);
        slot.Set("m_iconImage", icon.AddComponent<Image>());
        slot.Set("m_itemIconObject", icon);
        slot.Set("m_lockedIcon", Ui("Lock", slotGo.transform).AddComponent<Image>());
        slot.Set("m_highlightImage", Ui("Light", slotGo.transform).AddComponent<Image>());
        slot.Set("m_animate", true);
        var pageGo = Ui("Page", prefabs.transform);
        var page = pageGo.AddComponent<ShopPageGridPanel>();
        page.Set("m_gridLayout", pageGo.AddComponent<GridLayoutGroup>());
        // An empty TextMeshProUGUI is placed on the page object before TranslateTMP is added there
        // as the category title.
        Label(pageGo, "");
        page.Set("m_categoryTitle", pageGo.AddComponent<TranslateTMP>());
        page.Set("m_maxCellSize", 100);
        var bottom = Ui("Bottom", prefabs.transform);
        var random = Ui("Random", bottom.transform);
        // The cost text holds a "{0}" placeholder; the tests read back "100", so the cost is
        // formatted into it.
        random.AddComponent<ShopRandomUnlockButton>().Set("m_costText", Label(random, "{0}"));
        var dot = Ui("Dot", prefabs.transform);
        dot.AddComponent<Image>();
        var pageDot = dot.AddComponent<ShopUIPageDot>();
        pageDot.Set("m_activeColor", Color.white);
        pageDot.Set("m_activeScale", 1.5f);

        s_coins = ScriptableObject.CreateInstance<GSoftCurrency>();
        // Each page starts its random unlock at 100 coins and adds 50 per owned item, over three
        // fresh SkinItems; the tests read 100, 150, then 200 as items on a page are unlocked.
        ShopPage Page(string name) => new ShopPage
        {
            PageName = name, PagePrefab = page, ItemSlotPrefab = slot, BottomPrefab = bottom,
            RandomItemCost = new GCurrencyAmount { Currency = s_coins, Amount = 100 }, RandomItemPriceIncrement = 50,
            Items = Enumerable.Range(0, 3).Select(i => ScriptableObject.CreateInstance<SkinItem>()).ToArray(),
        };
        s_settings = ScriptableObject.CreateInstance<ShopSettings>();
        s_settings.AdReward = new GCurrencyAmount { Currency = s_coins, Amount = 25 };
        s_settings.ShopPage = new[] { Page("Hats"), Page("Outfits") };
        // Every item gets a sprite so each slot has an icon to show.
        foreach (var item in s_settings.ShopPage.SelectMany(p => p.Items)) item.Icon = new Sprite();

        // The view prefab root stays inactive, like the other prefabs.
        var root = new GameObject("ShopPrefab");
        root.SetActive(false);
        var view = root.AddComponent<UIView>();
        view.Set("m_name", "Shop");
        var shop = Ui("Shop", root.transform).AddComponent<ShopUIManager>();
        var panel = Ui("Panel", shop.transform);
        shop.Set("m_shopSettings", s_settings);
        shop.Set("m_shopPanelTransform", panel.transform);
        shop.Set("m_layoutContainer", Ui("Pages", panel.transform).AddComponent<VerticalLayoutGroup>());
        shop.Set("m_bottomPanelContainer", Ui("Bottom", shop.transform).transform);
        Ui("Previous", shop.transform).AddComponent<ShopUIArrow>().Set("m_isPreviousArrow", true);
        Ui("Next", shop.transform).AddComponent<ShopUIArrow>();
        var dots = Ui("Dots", shop.transform).AddComponent<ShopUIDotList>();
        dots.Set("m_shopUIManager", shop);
        dots.Set("m_pageDotPrefab", pageDot);
        dots.Set("m_transitionTimeSeconds", 0.1f);
        var ad = Ui("Ad", shop.transform);
        // With the 25-coin AdReward this label reads "+25".
        ad.AddComponent<ShopUIAdButton>().Set("m_costText", Label(ad, "+{0}"));

        var ui = ScriptableObject.CreateInstance<UIFrameworkSettings>();
        ui.Set("m_uiViewPrefabs", new List<UIView> { view });
        StandInEngine.RegisterResource("UIFrameworkSettings", ui);
        var skins = ScriptableObject.CreateInstance<SkinSettings>();
        // DefaultSkins holds a single null entry.
        skins.DefaultSkins = new SkinItem[1];
        StandInEngine.RegisterResource("SkinSettings", skins);
    });

    private static ShopUIManager Show(float money = 0)
    {
        Boot();
        Inventory.AddMoney(s_coins, money);
        var shop = UIViewManager.GetInstance().ShowView("Shop").GetComponentInChildren<ShopUIManager>();
        // Half a second lets the slot scale-in and arrow animations finish before the test
        // inspects them.
        StandInEngine.StepSeconds(0.5f);
        return shop;
    }

    private static GInventory Inventory => MelreRenShortcuts.Inventory;

    /// <summary>
    /// Single throws unless exactly one arrow has the requested m_isPreviousArrow value.
    /// </summary>
    private static ShopUIArrow Arrow(ShopUIManager shop, bool previous) =>
        shop.GetComponentsInChildren<ShopUIArrow>().Single(a => Get<bool>(a, "m_isPreviousArrow") == previous);

    private static ShopRandomUnlockButton RandomButton(ShopUIManager shop) =>
        shop.GetComponentInChildren<ShopRandomUnlockButton>(true);

    private static string Cost(ShopUIManager shop) => Get<TMP_Text>(RandomButton(shop), "m_costText").text;

    /// <summary>
    /// Counts the page's items already in the inventory, passing HasItem as a method group.
    /// </summary>
    private static int Unlocked(int page) => s_settings.ShopPage[page].Items.Count(Inventory.HasItem);

    /// <summary>
    /// Dots are read in child order, so index n is page n's dot.
    /// </summary>
    private static Color DotColor(ShopUIManager shop, int page) =>
        shop.GetComponentsInChildren<ShopUIPageDot>()[page].GetComponent<Image>().color;

    [Fact]
    public void NextPageIsFollowedByTheArrowsAndTheDots()
    {
        var shop = Show();
        var changes = new List<(int, int)>();
        shop.OnPageChanged += (newPage, oldPage) => changes.Add((newPage, oldPage));
        Assert.Equal(2, shop.PageAmount);
        Assert.All(shop.UIShopPages, page => Assert.Equal(3, page.GetItemSlots().Length));
        // An arrow with nowhere to go is scaled to zero: on page 0 the previous arrow is hidden
        // and next is shown.
        Assert.Equal(Vector3.zero, Arrow(shop, true).transform.localScale);
        Assert.Equal(Vector3.one, Arrow(shop, false).transform.localScale);
        Assert.Equal(Color.white, DotColor(shop, 0));

        Arrow(shop, false).ChangePage();
        // The second tap on the last page is ignored, so only one change (1, 0) is reported.
        Arrow(shop, false).ChangePage(); // tapped again on the last page while it shrinks
        StandInEngine.StepSeconds(0.5f);
        Assert.Equal(new[] { (1, 0) }, changes);
        Assert.Equal(1, shop.CurrentPageIndex);
        Assert.Equal(Vector3.one, Arrow(shop, true).transform.localScale);
        Assert.Equal(Vector3.zero, Arrow(shop, false).transform.localScale);
        Assert.Equal(Color.clear, DotColor(shop, 0));
        Assert.Equal(Color.white, DotColor(shop, 1));

        var dots = shop.GetComponentsInChildren<ShopUIPageDot>();
        // The dot moves to page 0 at once and the previous arrow does nothing there; GoToNextPage
        // still takes effect during the dot transition, so page 1 ends active and dot 0 returns to
        // scale one, not the 1.5 active scale.
        dots[0].OnClick();
        Arrow(shop, true).ChangePage(); // on the first page, while it shrinks
        Assert.Equal(0, shop.CurrentPageIndex);
        shop.GoToNextPage(); // while the dots still change
        StandInEngine.StepSeconds(0.5f);
        Assert.Equal((Color.clear, Vector3.one), (DotColor(shop, 0), dots[0].transform.localScale));
        Assert.Equal(Color.white, DotColor(shop, 1));
    }

    [Fact]
    public void SlotsShowTheirIconAndLockAnimateInFlashAndEquipOnATap()
    {
        Boot();
        var hat = s_settings.ShopPage[0].Items[1];
        Inventory.AddItem(hat);
        var shop = UIViewManager.GetInstance().ShowView("Shop").GetComponentInChildren<ShopUIManager>();
        var slots = shop.UIShopPages[0].GetItemSlots();
        StandInEngine.Step();
        // Slots scale in one after another: after one frame the third is still at zero, after 0.5
        // s all are at full size.
        Assert.Equal(0f, slots[2].transform.localScale.x);
        StandInEngine.StepSeconds(0.5f);
        Assert.All(slots, slot => Assert.Equal(Vector3.one, slot.transform.localScale));
        Assert.Same(hat.Icon, Get<Image>(slots[1], "m_iconImage").sprite);
        // Only the owned hat in slot 1 is unlocked; the other two show their lock icon.
        Assert.Equal(new[] { false, true, false }, slots.Select(slot => slot.UnlockedItem));
        Assert.Equal(new[] { true, false, true }, slots.Select(slot => Get<Image>(slot, "m_lockedIcon").gameObject.activeSelf));

        var light = Get<Image>(slots[0], "m_highlightImage");
        var flashed = false;
        // The highlight flashes up (alpha 0.8 to 1 at 0.1 s) and fades to zero by 0.3 s, when the
        // callback has run.
        slots[0].Flash(() => flashed = true);
        StandInEngine.StepSeconds(0.1f);
        Assert.InRange(light.color.a, 0.8f, 1f);
        StandInEngine.StepSeconds(0.2f);
        Assert.True(flashed);
        Assert.Equal(0f, light.color.a);

        // Tapping the locked slot 0 and then slot 1 leaves the hat as the current Outfit skin,
        // with only slot 1 highlighted.
        slots[0].OnClick();
        slots[1].OnClick();
        Assert.Same(hat, SkinManager.Instance.SkinSystemSaveData.PlayerSkins.GetCurrentSkin(SkinCategory.Outfit));
        Assert.Equal(new[] { 0f, 1f, 0f }, slots.Select(slot => Get<Image>(slot, "m_highlightImage").color.a));
    }

    [Fact]
    public void RandomUnlockPaysUnlocksOneItemAndRaisesTheNextCost()
    {
        // With 1000 coins the first unlock costs 100; controls stay locked during the roughly
        // one-second pick, then one item is unlocked, 900 remain and the next cost is 150.
        var shop = Show(1000);
        Assert.Equal("100", Cost(shop));
        RandomButton(shop).OnClick();
        Assert.True(shop.LockControls);
        StandInEngine.StepSeconds(1f);
        Assert.False(shop.LockControls);
        Assert.Equal(1, Unlocked(0));
        Assert.Equal(1, shop.UIShopPages[0].GetItemSlots().Count(slot => slot.UnlockedItem));
        Assert.Equal(900f, Inventory.GetMoney(s_coins));
        Assert.Equal("150", Cost(shop));
    }

    [Fact]
    public void AdButtonShowsTheRewardAndAddsItAfterAWatchedAd()
    {
        var shop = Show();
        var ad = shop.GetComponentInChildren<ShopUIAdButton>();
        Assert.Equal("+25", Get<TMP_Text>(ad, "m_costText").text);
        AdManager.SetRewardedAvailable(true);
        ad.OnClick();
        AdManager.ReportRewardedResult(AdManager.ERewardedAdResult.Success);
        Assert.Equal(25f, Inventory.GetMoney(s_coins));
    }

    [Fact]
    public void ShopOpensOnItsStartPageAndASecondShowKeepsItsPages()
    {
        Boot();
        // StartPage is set after Boot but before the first show, so the shop opens on page 1 with
        // the next arrow hidden and dot 1 active.
        s_settings.StartPage = 1;
        var manager = UIViewManager.GetInstance();
        var shop = manager.ShowView("Shop").GetComponentInChildren<ShopUIManager>();
        StandInEngine.StepSeconds(0.5f);
        Assert.Equal(1, shop.CurrentPageIndex);
        Assert.Equal(Vector3.zero, Arrow(shop, false).transform.localScale);
        Assert.Equal(Color.white, DotColor(shop, 1));

        // Hiding and showing again does not rebuild the pages: still two panels and one shared
        // bottom panel.
        manager.HideView("Shop", true);
        manager.ShowView("Shop", true);
        Assert.Equal(2, shop.GetComponentsInChildren<ShopPageGridPanel>().Length);
        // both pages share one bottom panel, shown on either page
        Assert.Single(shop.GetComponentsInChildren<ShopRandomUnlockButton>(true));
        shop.GoToPreviousPage();
        Assert.True(RandomButton(shop).transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void ShopViewMadeBeforeItsFirstShowHasItsDotsArrowsAndStartBottomPanel()
    {
        Boot();
        var manager = UIViewManager.GetInstance();
        // GetView creates the view without showing it; the dots, arrows and the start page's
        // bottom panel appear once it is shown afterwards.
        var shop = manager.GetView("Shop").GetComponentInChildren<ShopUIManager>();
        StandInEngine.Step(3);
        manager.ShowView("Shop");
        StandInEngine.StepSeconds(0.5f);
        Assert.Equal(2, shop.GetComponentsInChildren<ShopUIPageDot>().Length);
        Assert.Equal(Color.white, DotColor(shop, 0));
        Assert.True(RandomButton(shop).gameObject.activeInHierarchy);
        Assert.Equal("100", Cost(shop));

        Arrow(shop, false).ChangePage();
        StandInEngine.StepSeconds(0.5f);
        Assert.Equal((1, Color.white), (shop.CurrentPageIndex, DotColor(shop, 1)));
        shop.GetComponentsInChildren<ShopUIPageDot>()[0].OnClick();
        Assert.Equal(0, shop.CurrentPageIndex);
    }

    [Fact]
    public void RandomUnlockCostIsPerPageNeedsTheMoneyIgnoresTapsWhilePickingAndHidesWhenDone()
    {
        // Owning item 2 on page 0 makes that page cost 150 while page 1 stays 100; with only 120
        // coins the tap unlocks nothing and takes no money.
        var shop = Show(120);
        Inventory.AddItem(s_settings.ShopPage[0].Items[2]);
        shop.GoToNextPage();
        Assert.Equal("100", Cost(shop));
        shop.GoToPreviousPage();
        Assert.Equal("150", Cost(shop));
        RandomButton(shop).OnClick();
        StandInEngine.StepSeconds(1f);
        Assert.Equal(1, Unlocked(0));
        Assert.Equal(120f, Inventory.GetMoney(s_coins));

        // 400 coins: a second tap and an arrow tap during the pick are ignored, so one item is
        // unlocked, the page stays 0 and 400 - 150 = 250 remain.
        Inventory.AddMoney(s_coins, 280);
        RandomButton(shop).OnClick();
        RandomButton(shop).OnClick();
        Arrow(shop, false).ChangePage();
        StandInEngine.StepSeconds(1f);
        Assert.Equal(0, shop.CurrentPageIndex);
        Assert.Equal(2, Unlocked(0));
        Assert.Equal(250f, Inventory.GetMoney(s_coins));

        // The last item costs 200, leaving 50; with the page complete the button hides, but it
        // shows again on page 1.
        RandomButton(shop).OnClick();
        StandInEngine.StepSeconds(1f);
        Assert.Equal(3, Unlocked(0));
        Assert.Equal(50f, Inventory.GetMoney(s_coins));
        Assert.False(RandomButton(shop).gameObject.activeSelf);
        shop.GoToNextPage();
        Assert.True(RandomButton(shop).gameObject.activeSelf);
    }

    [Fact]
    public void AdRewardIsPaidOnlyForASuccessOfTheAdItShowed()
    {
        var shop = Show();
        var ad = shop.GetComponentInChildren<ShopUIAdButton>();
        // A tap with no ad available, a skipped ad, and a success from an ad shown directly by
        // AdManager all pay nothing; only a success for the ad this button showed pays.
        ad.OnClick();
        AdManager.SetRewardedAvailable(true);
        ad.OnClick();
        AdManager.ReportRewardedResult(AdManager.ERewardedAdResult.Skipped);
        AdManager.SetRewardedAvailable(true);
        AdManager.ShowRewarded();
        AdManager.ReportRewardedResult(AdManager.ERewardedAdResult.Success);
        Assert.Equal(0f, Inventory.GetMoney(s_coins));
    }
}
