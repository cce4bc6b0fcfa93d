/*
 * Builds a LevelSettings resource of ten levels with tinted themes and state rules. It then drives
 * YLevelManager by setting game states through the GameStateManager and stepping time. Tests check
 * the current index, tries, time, level currency and themes, what Reboot brings back, the looping
 * of indices past the list and the level debug page. They also check UI that reads the manager:
 * LevelMapUI slots and widgets, LevelText, UILevelRewardMoney and LevelProgressBar. Levels and
 * Coin are reassigned each time Scene runs, so they hold the instances of the latest boot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreRen;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.StandInEngine;

// Level progression, level debug page, level map and level widgets (issue 14).
public class LevelTests
{
    /// <summary>
    /// UIGraphicColorThemeHandler reads this field by name through a ThemeProperty whose FieldName
    /// is "Tint".
    /// </summary>
    public class TintTheme : Theme { public Color Tint; }

    /// <summary>
    /// Gives the tenth level a completion of 0.5, which the progress bar test maps between its
    /// minimum and maximum.
    /// </summary>
    public class HalfDoneLevel : GameLevel { public override float GetCompletionPercent() => 0.5f; }

    private static GameLevel[] Levels;
    private static GCurrency Coin;

    private static YLevelManager Manager => MelreRenShortcuts.LevelManager;

    /// <summary>
    /// Sets each state in order, so one call can run a whole start, end and reload cycle.
    /// </summary>
    private static void State(params EGameState[] states)
    {
        foreach (var state in states)
            MelreRenShortcuts.GameStateManager.SetState(state);
    }

    // Ten tinted levels (the last half done) looping to the sixth: INGAME starts one, VICTORY wins it and moves on,
    // GAMEOVER loses it, LOBBY loads the current one.
    private static void Scene()
    {
        // Level i gets a red tint of i/10, so each theme widget's colour shows which level it came
        // from.
        var settings = ScriptableObject.CreateInstance<LevelSettings>();
        settings.UseLevelSystem = settings.LoadLevelOnStart = true;
        settings.LevelList = ScriptableObject.CreateInstance<LevelList>();
        settings.LevelList.Levels = Levels = Enumerable.Range(0, 10).Select(i =>
        {
            var theme = ScriptableObject.CreateInstance<TintTheme>();
            theme.Tint = new Color(i / 10f, 0f, 0f);
            var level = i == 9 ? ScriptableObject.CreateInstance<HalfDoneLevel>() : ScriptableObject.CreateInstance<GameLevel>();
            level.Set("m_theme", theme);
            return level;
        }).ToArray();
        // Indices past the list cycle through levels 5 to 9: 10 gives 5, 14 gives 9, 15 gives 5
        // and 21 gives 6.
        settings.LoopLevelIndex = 5;
        // Coin is the tracked currency; a currency outside this list earns no level amount, as the
        // gem in the reward test shows.
        settings.CurrenciesToTrack = new[] { Coin = ScriptableObject.CreateInstance<GSoftCurrency>() };
        settings.LevelStartStates = new[] { EGameState.INGAME };
        settings.LeveEndStates = new[] { EGameState.VICTORY, EGameState.GAMEOVER };
        // VICTORY both wins the level and increments the index, while GAMEOVER only counts a
        // defeat.
        settings.LevelVictoryStates = settings.IncrementLevelStates = new[] { EGameState.VICTORY };
        settings.LevelDefeatStates = new[] { EGameState.GAMEOVER };
        settings.LoadLevelStates = new[] { EGameState.LOBBY };
        RegisterResource("LevelSettings", settings);
    }

    // A view, hidden at start, with one child per setup.
    private static UIView View(params Action<GameObject>[] children)
    {
        // The root is kept inactive while Set fills the fields and the children are added, and is
        // activated once at the end, so components wake with their fields in place.
        var root = new GameObject("View", typeof(RectTransform));
        root.SetActive(false);
        var view = Add<UIView>(root.transform, ("m_isNameless", true), ("m_hideOnStart", true));
        foreach (var child in children)
        {
            var go = new GameObject("Child", typeof(RectTransform));
            go.transform.SetParent(root.transform, false);
            child(go);
        }
        root.SetActive(true);
        return view;
    }

    /// <summary>
    /// Adds the component to the same GameObject and sets each named field, private ones included,
    /// through Set.
    /// </summary>
    private static T Add<T>(Component on, params (string field, object value)[] fields) where T : Component
    {
        var component = on.gameObject.AddComponent<T>();
        foreach (var (field, value) in fields)
            component.Set(field, value);
        return component;
    }

    /// <summary>
    /// The slot's own text is its m_text, where the map writes the level number. The object name,
    /// without "(Clone)", gives the prefix in ShowMap's result.
    /// </summary>
    private static LevelMapSlot Slot(string name)
    {
        var text = new GameObject(name, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        return Add<LevelMapSlot>(text, ("m_text", text));
    }

    /// <summary>
    /// Colours the image from the Tint field through a ThemeProperty; the map takes one such widget
    /// for the current level and one for the next.
    /// </summary>
    private static Image Widget(Transform parent)
    {
        var image = new GameObject("Widget", typeof(RectTransform)).AddComponent<Image>();
        image.transform.SetParent(parent, false);
        Add<UIGraphicColorThemeHandler>(image, ("m_graphic", image), ("m_color", new ThemeProperty { FieldName = "Tint" }));
        return image;
    }

    // A map and a prefixed level label (offset 1) shown at levelIndex; the slots read as "prefab:number".
    private static (string slots, Image bar, Image current, Image next, TMP_Text label) ShowMap(int levelIndex, Action<LevelMapUI> configure = null)
    {
        LevelMapUI map = null;
        Image bar = null, current = null, next = null;
        TMP_Text label = null;
        Transform layout = null;
        TestHost.Boot(() =>
        {
            View(go => map = Add<LevelMapUI>(go.transform, ("m_todoSlotPrefab", Slot("Todo")), ("m_currentSlotPrefab", Slot("Current")),
                ("m_doneSlotPrefab", Slot("Done")), ("m_spacerPrefab", new GameObject("Spacer", typeof(RectTransform)).transform),
                ("m_slotLayout", layout = new GameObject("Layout", typeof(RectTransform)).transform), ("m_progressBar", bar = go.AddComponent<Image>()),
                ("m_currentThemeWidget", (current = Widget(go.transform)).transform), ("m_nextThemeWidget", (next = Widget(null)).transform)),
                go => Add<LevelText>(label = go.AddComponent<TextMeshProUGUI>(), ("m_offset", 1), ("m_displayPrefix", true)));
            // Runs after the map's fields are set, so a test can change the map, the levels and
            // the map settings before the view is shown.
            configure?.Invoke(map);
        }, assets: () =>
        {
            Scene();
            var i18n = ScriptableObject.CreateInstance<I18nSettings>();
            (i18n.TranslationFile, i18n.TranslationFileSeparator) = (Resources.Load<TextAsset>("I18n"), ',');
        });
        // The index is set after boot and the view is shown afterwards, so the map is built for
        // this index. The nine children are five slots with a spacer between each pair.
        Manager.CurrentLevelIndex = levelIndex;
        map.UIView.Show(true);
        Step();
        Assert.Equal(9, layout.childCount);
        // The number is one above the index, so index 6 reads Current:7.
        return (string.Join(" ", layout.GetComponentsInChildren<LevelMapSlot>().Select(s => s.name.Replace("(Clone)", "") + ":" + s.GetComponent<TextMeshProUGUI>().text)), bar, current, next, label);
    }

    /// <summary>
    /// Level 0 loads at start. A GAMEOVER after 1.5 s, followed by LOBBY and INGAME, makes 2 tries
    /// with 1 whole second of total time, and the new try's time starts at 0. VICTORY moves to
    /// index 1 and resets tries and time. On level 1, LOBBY applies its theme. A defeat after 2.5 s
    /// comes back after Reboot as index 1 with 1 try and 2 seconds.
    /// </summary>
    [Fact]
    public void StatesStartWinAndMoveOnALevelAndTheProgressIsReadBackAfterAReload()
    {
        TestHost.Boot(assets: Scene);
        Assert.Same(Levels[5], Manager.GetLevelForIndex(10));
        Assert.Same(Levels[0], Manager.CurrentLevel);
        State(EGameState.INGAME);
        StepSeconds(1.5f);
        State(EGameState.GAMEOVER, EGameState.LOBBY, EGameState.INGAME);
        Assert.Equal((2, 1, 0f), (Manager.LevelTryAmount, Manager.LevelTotalTime, Manager.LevelTime));
        State(EGameState.VICTORY);
        Assert.Equal((1, 0, 0), (Manager.CurrentLevelIndex, Manager.LevelTryAmount, Manager.LevelTotalTime));
        State(EGameState.LOBBY, EGameState.INGAME);
        Assert.Same(Levels[1], Manager.CurrentLevel);
        Assert.Same(Levels[1].LevelTheme, ThemeManager.Instance.CurrentTheme);
        StepSeconds(2.5f);
        State(EGameState.GAMEOVER);

        TestHost.Reboot(assets: Scene);
        Assert.Equal((1, 1, 2), (Manager.CurrentLevelIndex, Manager.LevelTryAmount, Manager.LevelTotalTime));
        Assert.Same(Levels[1], Manager.CurrentLevel);
    }

    /// <summary>
    /// The page shows the index and tries and loads the typed index 7; Next and Previous then move
    /// one level each way.
    /// </summary>
    [Fact]
    public void DebugPageShowsTheLevelAndLoadsTypedPreviousAndNextLevels()
    {
        TestHost.Boot(assets: Scene);
        DebugManager.Instance.OpenDebugManager();
        ClickGUI("Game");
        Step(2);
        ClickGUI("Level");
        Step(2);
        Assert.Contains("Label: Level index: 0", LastGUI);
        Assert.Contains("Label: Tries: 0", LastGUI);
        TypeGUI("7");
        ClickGUI("Load");
        Step();
        Assert.Same(Levels[7], Manager.CurrentLevel);
        foreach (var (button, level) in new[] { ("Next", 8), ("Previous", 7) })
        {
            ClickGUI(button);
            Step();
            Assert.Equal(level, Manager.CurrentLevelIndex);
            Assert.Same(Levels[level], Manager.CurrentLevel);
        }
    }

    /// <summary>
    /// Index 6 falls in the window of indices 5 to 9, giving one done slot, the current one and
    /// three to do. The bar is (6 - 5) / 4 = 0.25. The current widget takes level 6's tint and the
    /// next widget level 7's. The label shows "Level 7" through offset 1 and its prefix.
    /// </summary>
    [Fact]
    public void MapAtLevelSevenShowsLevelsSixToTenDoneCurrentAndToDoWithThemesAndLabel()
    {
        var (slots, bar, current, next, label) = ShowMap(6);
        Assert.Equal("Done:6 Current:7 Todo:8 Todo:9 Todo:10", slots);
        Assert.Equal("Level 7", label.text);
        Assert.Equal(0.25f, bar.fillAmount, 3);
        Assert.Equal(((TintTheme)Levels[6].LevelTheme).Tint, current.color);
        Assert.Equal(((TintTheme)Levels[7].LevelTheme).Tint, next.color);
        Assert.Same(Levels[6].LevelTheme, ThemeManager.Instance.CurrentTheme);
    }

    /// <summary>
    /// Earnings of 10 + 10 coins, times 1.5, give 30 for the level, while the inventory holds only
    /// the 20 added. Gems are not tracked, so their level amount stays 0 although the 5 reach the
    /// wallet. The count waits 1 s and then climbs at 10 per second: about 15 at 2.5 s and 30 by
    /// 4.5 s. The next level start clears the level amount.
    /// </summary>
    [Fact]
    public void RewardCountsUpToTheLevelEarningsAfterItsDelay()
    {
        TextMeshProUGUI text = null;
        UIView view = null;
        TestHost.Boot(() => view = View(go => Add<UILevelRewardMoney>(text = go.AddComponent<TextMeshProUGUI>(), ("m_currency", Coin),
            ("m_delayBeforeCount", 1f), ("m_countSpeed", 10f))), assets: Scene);
        var gem = ScriptableObject.CreateInstance<GSoftCurrency>();
        State(EGameState.INGAME);
        Manager.AddMoney(Coin, 10f);
        Manager.AddMoney(Coin, 10f);
        Manager.AddMoney(gem, 5f);
        Manager.MultiplyLevelCurrency(Coin, 1.5f);
        Manager.MultiplyLevelCurrency(gem, 2f);
        Assert.Equal((30f, 0f), (Manager.GetLevelCurrencyAmount(Coin), Manager.GetLevelCurrencyAmount(gem)));
        Assert.Equal((20f, 5f), (MelreRenShortcuts.Inventory.GetMoney(Coin), MelreRenShortcuts.Inventory.GetMoney(gem)));

        view.Show(true);
        StepSeconds(0.9f);
        Assert.Equal("0", text.text);
        StepSeconds(1.6f);
        Assert.InRange(int.Parse(text.text), 10, 20);
        StepSeconds(2f);
        Assert.Equal("30", text.text);
        State(EGameState.VICTORY, EGameState.LOBBY, EGameState.INGAME);
        Assert.Equal(0f, Manager.GetLevelCurrencyAmount(Coin));
    }

    /// <summary>
    /// Indices 9 and 14 give the last level, since 14 is the fifth of the loop; 15 starts the loop
    /// again at 5, and 21 gives 6. With LoopLevelIndex -1, index 12 stays on the last level.
    /// </summary>
    [Fact]
    public void LevelsPastTheListLoopEachRoundOrStayOnTheLastWithoutALoop()
    {
        TestHost.Boot(assets: Scene);
        Assert.Equal(new[] { 9, 9, 5, 6 }, new[] { 9, 14, 15, 21 }.Select(i => Array.IndexOf(Levels, Manager.GetLevelForIndex(i))));
        LevelSettings.Instance.LoopLevelIndex = -1;
        Assert.Same(Levels[9], Manager.GetLevelForIndex(12));
    }

    /// <summary>
    /// LOBBY is both an unload state and a load state. After VICTORY has unloaded level 0 and moved
    /// to 1, LOBBY does not unload again and only loads level 1. The load of level 0 at start came
    /// before the listeners were added.
    /// </summary>
    [Fact]
    public void ALevelLoadedOnTheUnloadStateIsUnloadedFirstAndOnlyOnce()
    {
        TestHost.Boot(assets: () => { Scene(); LevelSettings.Instance.UnloadLevelStates = new[] { EGameState.LOBBY, EGameState.VICTORY }; });
        var events = new List<string>();
        Manager.OnLevelLoad.Add(level => events.Add("load " + Array.IndexOf(Levels, level)));
        Manager.OnLevelUnload.Add(level => events.Add("unload " + Array.IndexOf(Levels, level)));
        State(EGameState.INGAME, EGameState.VICTORY, EGameState.LOBBY);
        Assert.Equal(new[] { "unload 0", "load 1" }, events);
    }

    /// <summary>
    /// The second Boot runs without Scene, so no LevelSettings resource exists: no manager is
    /// created and the level debug menu is not usable.
    /// </summary>
    [Fact]
    public void WithoutTheLevelSystemThereIsNoManagerNorDebugPage()
    {
        TestHost.Boot(assets: Scene);
        Assert.True(new LevelDebugMenu().IsMenuUsable());
        TestHost.Boot();
        Assert.Null(Manager);
        Assert.False(new LevelDebugMenu().IsMenuUsable());
    }

    /// <summary>
    /// Level 9, tagged boss, uses the tag's done slot. With m_hasLevelPassed set, the current level
    /// counts as done and the bar is full. The current widget shows the level after it, which loops
    /// to index 5.
    /// </summary>
    [Fact]
    public void TaggedLevelsUseTheirTagSlotsAndAPassedLevelCountsAsDone()
    {
        var (slots, bar, current, _, _) = ShowMap(9, map =>
        {
            Levels[9].Set("m_levelTag", "boss");
            map.Set("m_hasLevelPassed", true);
            LevelMapSettings.Instance.TagDictionnary["boss"] = new LevelMapTagSettings { DoneSlotPrefab = Slot("BossDone") };
        });
        Assert.Equal("Done:6 Done:7 Done:8 Done:9 BossDone:10", slots);
        Assert.Equal(1f, bar.fillAmount);
        Assert.Equal(((TintTheme)Levels[5].LevelTheme).Tint, current.color);
    }

    /// <summary>
    /// At index 9 the level is half done, so the bar eases from its minimum 0.2 toward 0.2 + 0.5 ×
    /// (0.6 − 0.2) = 0.4. The LOBBY load starts it at the minimum. After 0.05 s it is part way,
    /// after 2 s it has arrived, and the marker's anchor follows the fill.
    /// </summary>
    [Fact]
    public void ProgressBarEasesToTheLevelCompletionAndRestartsOnLoad()
    {
        Image mask = null;
        RectTransform marker = null;
        TestHost.Boot(() => View(go => Add<LevelProgressBar>(go.transform, ("m_progressMask", mask = go.AddComponent<Image>()), ("m_smoothing", 0.1f),
            ("m_minBarProgress", 0.2f), ("m_maxBarProgress", 0.6f), ("m_marker", marker = new GameObject("M", typeof(RectTransform)).GetComponent<RectTransform>()))).Show(true),
            assets: Scene);
        Manager.CurrentLevelIndex = 9;
        State(EGameState.LOBBY);
        Assert.Equal(0.2f, mask.fillAmount);
        StepSeconds(0.05f);
        Assert.InRange(mask.fillAmount, 0.21f, 0.39f);
        StepSeconds(2f);
        Assert.Equal(0.4f, mask.fillAmount, 3);
        Assert.Equal(0.4f, marker.anchorMax.x, 3);
    }
}
