/*
 * Builds the economy in code at each boot. Currencies and their list, items, translation settings
 * with an inline CSV, and UI view prefabs are created and registered as resources under their
 * names. Tests then drive I18n, TranslateTMP, the inventory wallet and item stacks, GShop
 * purchases, the currency debug page and the CurrencyFXUI coin effect. They reboot with the same
 * scene to check what the save brings back. The static fields are reassigned by each setup, so a
 * test reads them only after its own TestHost.Boot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using MelreRen;
using TMPro;
using UnityEngine;
using Xunit;
using static UnityEngine.StandInEngine;
using Result = MelreRen.GShop.EPurchaseResult;
using Add = MelreRen.GInventory.EAddItemResult;

// Translations (issue 11), wallet, items, purchases and their save (12), coins flying to the counter (13).
public class EconomyTests
{
    /// <summary>
    /// Counts every quantity passed to Use and reports failure once Broken is set. This lets tests
    /// see when the inventory uses or auto-uses an item and what it does when a use fails.
    /// </summary>
    public class Hat : GItem
    {
        public int Uses;
        public bool Broken;
        public override bool Use(int quantity) { Uses += quantity; return !Broken; }
    }

    /// <summary>
    /// A header row comes first, then HELLO with a {0} parameter and a blank line. QUOTE follows,
    /// its EN field quoted with doubled quotes and a comma, then a second HELLO row and SHORT with
    /// no FR column. The tests show that the first HELLO wins, the blank line is skipped and a
    /// missing column gives the key.
    /// </summary>
    private const string Csv = "Key,EN,FR\r\nHELLO,Hello {0},Bonjour {0}\r\n\r\nQUOTE,\"Say \"\"hi\"\", {0}\",Salut\r\nHELLO,Dup,Dup\r\nSHORT,Short";
    private static GCurrency s_coins, s_gems;
    private static TranslateTMP s_label;
    private static CurrencyFXUI s_fx;
    private static readonly List<string> s_errors = new List<string>();
    private static GInventory Inventory => MelreRenShortcuts.Inventory;

    /// <summary>
    /// Registers the asset under its own name, which is how Resources.Load&lt;Hat&gt;("Hat") finds
    /// the item again after Reboot.
    /// </summary>
    private static T Asset<T>(string name) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        RegisterResource(name, asset);
        return asset;
    }

    /// <summary>
    /// A max of -1 leaves the stack uncapped, as item C below holds 100. The worth is one coin
    /// amount, so a price of 0 makes the item free to buy.
    /// </summary>
    private static Hat Item(string name, int max = -1, float price = 0)
    {
        var hat = Asset<Hat>(name);
        hat.MaxQuantity = max;
        hat.Worth = new[] { new GCurrencyAmount { Currency = s_coins, Amount = price } };
        return hat;
    }

    /// <summary>
    /// Coins is the main currency. Its icon name "coin" is the one UICurrencyIcon is given, and its
    /// sound "Coin" is the one checked in MasterAudio.PlayedSounds. Its text "$" prefixes the
    /// counter, as in "$5". Gems keeps its default settings.
    /// </summary>
    private static void Economy()
    {
        s_coins = Asset<GSoftCurrency>("Coins");
        s_gems = Asset<GSoftCurrency>("Gems");
        (s_coins.CurrencyName, s_coins.Time, s_coins.Icon, s_coins.Sound, s_coins.CurrencyTextString) = ("Coins", 1, "coin", "Coin", "$");
        (s_coins.MaximumParticlesInScene, s_coins.ScaleFactor) = (60, new AnimationCurve());
        var list = Asset<GCurrencyList>("GCurrencyList");
        (list.Currencies, list.MainCurrency) = (new List<GCurrency> { s_coins, s_gems }, s_coins);
    }

    /// <summary>
    /// Returns a scene action for Boot to run, and sets Application.systemLanguage before the boot.
    /// English maps to EN and French to FR; German has no entry and loads EN, as the CSV test
    /// checks.
    /// </summary>
    private static Action Language(SystemLanguage system) => () =>
    {
        var settings = Asset<I18nSettings>("I18nSettings");
        (settings.TranslationFile, settings.TranslationFileSeparator) = (new TextAsset(Csv), ',');
        settings.SystemLanguageToKey = new SerializableDictionary<SystemLanguage, string> { [SystemLanguage.English] = "EN", [SystemLanguage.French] = "FR" };
        Application.systemLanguage = system;
        s_label = new GameObject("Label").AddComponent<TextMeshProUGUI>().gameObject.AddComponent<TranslateTMP>();
    };

    /// <summary>
    /// Steps two frames after a click, as the debug tests do.
    /// </summary>
    private static void Click(string text)
    {
        ClickGUI(text);
        Step(2);
    }

    /// <summary>
    /// Opens a page the same way as the debug tests: the category is clicked only if its toggle is
    /// not already expanded.
    /// </summary>
    private static void OpenPage(string category, string page)
    {
        DebugManager.Instance.OpenDebugManager();
        Step();
        if (!LastGUI.Contains("Toggle: " + category + " [x]"))
            Click(category);
        Click(page);
    }

    private static ScreenView View(string name)
    {
        var prefab = new GameObject(name + "Prefab");
        prefab.SetActive(false);
        var view = prefab.AddComponent<ScreenView>();
        view.Set("m_name", name);
        prefab.GetComponent<Canvas>().enabled = false;
        return view;
    }

    // A game view and a coin view holding the counter; the icon registers itself on the coin view when asked.
    private static void Coins(bool icon) => TestHost.Boot(() =>
    {
        // Exceptions logged during the run are collected so each coin test can assert that none
        // were thrown, and the list is cleared at each boot.
        s_errors.Clear();
        Application.logMessageReceived += (message, trace, type) => { if (type == LogType.Exception) s_errors.Add(message); };
        var target = new GameObject("Icon", typeof(RectTransform));
        // Without the icon nothing registers on the coin view, which is the case
        // EffectWaitsQuietlyUntilTheGameViewShows covers.
        if (icon) target.AddComponent<UICurrencyIcon>().Set("m_iconName", "coin");
        s_fx = new GameObject("FX").AddComponent<CurrencyFXUI>();
        var main = s_fx.GetComponent<ParticleSystem>().main;
        // Particles live one second, matching m_startLifetime, and the coins head for the Icon
        // object, which stays at the origin.
        main.startLifetime = 1f;
        s_fx.Set("m_currency", s_coins).Set("m_startLifetime", 1f).Set("m_posToReach", target.transform)
            .Set("m_textCoin", s_fx.gameObject.AddComponent<TextMeshProUGUI>()).Set("m_textGroup", s_fx.gameObject.AddComponent<CanvasGroup>());
    }, assets: () =>
    {
        // Built before the scene runs: a coin view whose counter shows Coins through CoinText, and
        // UIFrameworkSettings listing GameView and coinView as the view prefabs.
        Economy();
        var coinView = View("coinView");
        var counter = new GameObject("Counter", typeof(RectTransform));
        counter.transform.SetParent(coinView.transform, false);
        counter.AddComponent<TextMeshProUGUI>();
        counter.AddComponent<AutoTextAnimation>();
        counter.AddComponent<CoinText>().Set("m_coinCurrency", s_coins);
        var settings = ScriptableObject.CreateInstance<UIFrameworkSettings>();
        settings.Set("m_uiViewPrefabs", new List<UIView> { View("GameView"), coinView });
        RegisterResource("UIFrameworkSettings", settings);
    });

    /// <summary>
    /// Reads the counter text inside the coin view created from the prefab list.
    /// </summary>
    private static string Counter => UIViewManager.GetView<ScreenView>("coinView").GetComponentInChildren<TMP_Text>().text;

    /// <summary>
    /// A {0} parameter is filled from the argument, and an unknown key returns itself.
    /// </summary>
    [Fact]
    public void TranslationFileGivesTheSystemLanguageWithParametersAndKeysForMisses()
    {
        TestHost.Boot(Language(SystemLanguage.English));
        Assert.Equal("Hello Bob", I18n.GetString("HELLO", "Bob"));
        Assert.Equal("MISSING", I18n.GetString("MISSING"));
        Assert.Equal(new[] { "EN", "FR" }, I18n.SupportedLanguages);
        Assert.Equal(("EN", true, false), (I18n.LoadedLanguage, I18n.HasKey("HELLO"), I18n.HasKey("MISSING")));
    }

    /// <summary>
    /// SetTextFast formats one key with its arguments. SetTextComplex replaces each {KEY;args} or
    /// {KEY} part and leaves the rest as it is, so MISSING stays as its key and " 3" is kept.
    /// </summary>
    [Fact]
    public void LabelTranslatesKeysAndComplexTextFromCode()
    {
        TestHost.Boot(Language(SystemLanguage.English));
        s_label.SetTextFast("HELLO", 7);
        Assert.Equal("Hello 7", s_label.TextComponent.text);
        s_label.SetTextComplex("{HELLO;Ann}, {MISSING} 3");
        Assert.Equal("Hello Ann, MISSING 3", s_label.TextComponent.text);
    }

    /// <summary>
    /// Picking FR on the Language page retranslates a label already showing HELLO. After Reboot,
    /// with the system language still English, the saved choice FR is loaded.
    /// </summary>
    [Fact]
    public void DebugPageSwitchesEnabledLabelsAndTheChoiceOutlivesARestart()
    {
        TestHost.Boot(Language(SystemLanguage.English));
        s_label.SetTextFast("HELLO", "Bob");
        OpenPage("Settings", "Language");
        Click("FR");
        Assert.Equal("Bonjour Bob", s_label.TextComponent.text);
        TestHost.Reboot(Language(SystemLanguage.English));
        Assert.Equal("FR", I18n.LoadedLanguage);
    }

    /// <summary>
    /// German is not mapped, so EN loads. The quoted field keeps its comma and turns doubled quotes
    /// into one. HELLO gives the first row's text, not Dup. In FR, SHORT has no column and gives
    /// its key, while QUOTE gives Salut.
    /// </summary>
    [Fact]
    public void CsvRulesQuotesBlankShortAndDuplicateRowsAndLanguageFallbacks()
    {
        TestHost.Boot(Language(SystemLanguage.German));
        Assert.Equal("EN", I18n.LoadedLanguage);
        Assert.Equal("Say \"hi\", you", I18n.GetString("QUOTE", "you"));
        Assert.Equal(("Hello {0}", "Short"), (I18n.GetString("HELLO"), I18n.GetString("SHORT")));
        TestHost.Boot(Language(SystemLanguage.French));
        Assert.Equal(("FR", "Salut", "SHORT"), (I18n.LoadedLanguage, I18n.GetString("QUOTE"), I18n.GetString("SHORT")));
    }

    /// <summary>
    /// Each change calls the Coins listener and then the global one, passing the currency, the new
    /// amount and the old amount: 0 to 10, then 10 to 6. Holding 6, an amount of exactly 6 is
    /// affordable. Gems were never added, so HasCurrency is false.
    /// </summary>
    [Fact]
    public void AddMoneyTellsTheCurrencyListenerThenTheGlobalOne()
    {
        TestHost.Boot(Economy);
        var calls = new List<string>();
        Inventory.RegisterOnMoneyChange(s_coins, (c, n, o) => calls.Add($"{c.name} {n} {o}"));
        Inventory.OnGlobalWalletUpdated += (c, n, o) => calls.Add($"all {c.name} {n} {o}");
        Inventory.AddMoney(s_coins, 10);
        Inventory.RemoveMoney(s_coins, 4);
        Assert.Equal(new[] { "Coins 10 0", "all Coins 10 0", "Coins 6 10", "all Coins 6 10" }, calls);
        Assert.Equal((6f, true, false), (Inventory.GetMoney(s_coins), Inventory.CanAfford(new GCurrencyAmount { Currency = s_coins, Amount = 6 }), Inventory.HasCurrency(s_gems)));
    }

    /// <summary>
    /// Holding 4 with a cap of 5, adding 8 still reports VALID but stores only 1 and drops 7. At
    /// the cap, storing 5 more is refused and adding 1 gives CANT_STORE.
    /// </summary>
    [Fact]
    public void StackOfCapFiveHoldingFourTakesOneOfEight()
    {
        TestHost.Boot(Economy);
        var hat = Item("Hat", 5);
        Inventory.AddItem(hat, 4);
        Assert.Equal(Add.VALID, Inventory.AddItem(hat, 8));
        Assert.Equal(5, Inventory.GetItemQuantity(hat));
        Assert.False(Inventory.CanStoreItem(hat, 5));
        Assert.Equal(Add.CANT_STORE, Inventory.AddItem(hat, 1));
    }

    /// <summary>
    /// A is capped at 5 and keeps 5 of 12. B, added with the third argument true, keeps all 12 past
    /// its cap. C has no cap and holds 100. The chained assignment sets both C.Consumable and
    /// D.AutoUse; D is used on arrival, so it holds 0 and its Uses is 2.
    /// </summary>
    [Fact]
    public void ItemRulesOverflowOnlyWhenAskedAutoUseUseAndRemove()
    {
        TestHost.Boot(Economy);
        var (capped, asked, free, auto) = (Item("A", 5), Item("B", 5), Item("C"), Item("D"));
        Inventory.AddItem(capped, 12);
        Inventory.AddItem(asked, 12, true);
        Inventory.AddItem(free, 100);
        auto.AutoUse = free.Consumable = true;
        Inventory.AddItem(auto, 2);
        Assert.Equal(new[] { 5, 12, 100, 0 }, new GItem[] { capped, asked, free, auto }.Select(Inventory.GetItemQuantity));
        Assert.Equal((false, 2), (Inventory.HasRoomForItem(capped), auto.Uses));
        // Using 40 of consumable C leaves 60. Once Broken, a use of 5 reports false and the 60
        // stay, but Hat still counted the 5, so Uses ends at 45. A is not Consumable, and UseItem
        // gives false for it. Removing the last 60 leaves none.
        Assert.True(Inventory.UseItem(free, 40));
        free.Broken = true;
        Assert.Equal((false, 60), (Inventory.UseItem(free, 5), Inventory.GetItemQuantity(free)));
        Assert.False(Inventory.UseItem(capped));
        Inventory.RemoveItem(free, 60);
        Assert.Equal((45, false), (free.Uses, Inventory.HasItem(free)));
    }

    /// <summary>
    /// With no money the free item (price 0) still buys. With 50 coins, the hat costs 30 and leaves
    /// 20; three caps cost 30 and fail; two caps cost 20 and leave 0, so the price is multiplied by
    /// the quantity. The hat's cap of 1 is then reached, so buying it again gives CANT_STORE.
    /// </summary>
    [Fact]
    public void PurchasePaysTheWorthAndAddsTheItemOrReportsWhyNot()
    {
        TestHost.Boot(Economy);
        var (hat, cap) = (Item("Hat", 1, 30), Item("Cap", -1, 10));
        var results = new List<Result>();
        var shop = new GShop();
        shop.PurchaseItem(Item("Free"), results.Add);
        Inventory.AddMoney(s_coins, 50);
        shop.PurchaseItem(hat, results.Add);
        shop.PurchaseItem(cap, results.Add, 3);
        shop.PurchaseItem(cap, results.Add, 2);
        Assert.Equal(new[] { Result.VALID, Result.VALID, Result.CANT_AFFORD, Result.VALID }, results);
        Assert.Equal((0f, true, 2), (Inventory.GetMoney(s_coins), Inventory.HasItem(hat), Inventory.GetItemQuantity(cap)));
        Assert.Equal(Result.CANT_STORE, shop.CanPurchase(hat));
    }

    /// <summary>
    /// The listener added before Reboot belongs to the first run. After Reboot the 42 coins and two
    /// hats come back, the hats matched to the Hat asset made again by the scene. A listener
    /// registered now sees 42 plus 1.
    /// </summary>
    [Fact]
    public void SavedInventoryComesBackOnTheSameAssetsWithWorkingListeners()
    {
        Action scene = () => { Economy(); Item("Hat"); };
        TestHost.Boot(scene);
        Inventory.OnGlobalWalletUpdated += (c, n, o) => { };
        Inventory.AddMoney(s_coins, 42);
        Inventory.AddItem(Resources.Load<Hat>("Hat"), 2);
        TestHost.Reboot(scene);
        var seen = 0f;
        Inventory.RegisterOnMoneyChange(s_coins, (c, n, o) => seen = n);
        Inventory.AddMoney(s_coins, 1);
        Assert.Equal((43f, 2), (seen, Inventory.GetItemQuantity(Resources.Load<Hat>("Hat"))));
    }

    /// <summary>
    /// The step 50 is chosen first; +50 twice and -50 once leave 50, which the page also shows.
    /// </summary>
    [Fact]
    public void CurrencyDebugPageAddsAndRemovesTheChosenStep()
    {
        TestHost.Boot(Economy);
        OpenPage("Game", "Currency");
        Click("50");
        Click("+50 Coins");
        Click("+50 Coins");
        Click("-50 Coins");
        Assert.Equal(50f, Inventory.GetMoney(s_coins));
        Assert.Contains("Label: Coins: 50", LastGUI);
    }

    /// <summary>
    /// The counter starts at "$0". After 1 s the wallet is still empty. By 2.5 s the 5 coins are in
    /// the wallet and on the counter, the coin sound has played and nothing has thrown.
    /// </summary>
    [Fact]
    public void FiveCoinsFlyToTheIconThenReachTheWalletAndTheCounter()
    {
        Coins(true);
        Assert.Equal("$0", Counter);
        s_fx.Play(5);
        StepSeconds(1f);
        Assert.Equal(0f, Inventory.GetMoney(s_coins));
        StepSeconds(1.5f);
        Assert.Equal((5f, "$5"), (Inventory.GetMoney(s_coins), Counter));
        Assert.Contains("Coin", MasterAudio.PlayedSounds);
        Assert.Empty(s_errors);
    }

    /// <summary>
    /// The effect sits at x 90 scaled 3. Half a second in, the first particle, taken back to world
    /// space, is within 1 of x 0, where the icon is. The reward shows "+$50" at full alpha. Adding
    /// Gems leaves the Coins counter alone. After 2 s the 50 coins are added, the counter reads
    /// "$50" and the text has faded to alpha 0.
    /// </summary>
    [Fact]
    public void LargeRewardFliesUnderScaleShowsItsTextAndCountsOnlyItsCurrency()
    {
        Coins(true);
        var (fx, particles) = (s_fx.transform, new ParticleSystem.Particle[9]);
        (fx.position, fx.localScale) = (new Vector3(90, 0), Vector3.one * 3);
        s_fx.GetComponent<ParticleSystem>().Play();
        s_fx.Play(50, true);
        StepSeconds(0.5f);
        s_fx.GetComponent<ParticleSystem>().GetParticles(particles);
        Assert.InRange(fx.TransformPoint(particles[0].position).x, -1, 1);
        var group = s_fx.GetComponent<CanvasGroup>();
        Assert.Equal((1f, "+$50"), (group.alpha, s_fx.GetComponent<TMP_Text>().text));
        Inventory.AddMoney(s_gems, 3);
        StepSeconds(1.5f);
        Assert.Equal((50f, "$50", 0f), (Inventory.GetMoney(s_coins), Counter, group.alpha));
        // The counter stays bound to Coins through m_coinCurrency, so making Gems the main
        // currency and reshowing the view keeps "$50". After the view is destroyed, a wallet
        // change still raises no exception.
        GCurrencyList.Instance.MainCurrency = s_gems;
        var view = UIViewManager.GetView<ScreenView>("coinView");
        view.Hide(true);
        view.Show(true);
        Assert.Equal("$50", Counter);
        UnityEngine.Object.Destroy(view.gameObject);
        Step();
        Inventory.AddMoney(s_coins, 1);
        Assert.Equal(51f, Inventory.GetMoney(s_coins));
        Assert.Empty(s_errors);
    }

    /// <summary>
    /// With no icon registered, three frames pass without any exception.
    /// </summary>
    [Fact]
    public void EffectWaitsQuietlyUntilTheGameViewShows()
    {
        Coins(false);
        Step(3);
        Assert.Empty(s_errors);
    }
}
