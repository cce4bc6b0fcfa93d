/*
 * Boots the game through TestHost and drives the debug overlay by stepping frames, tapping the
 * screen, and clicking and typing into labelled GUI controls. It then checks the GUI lines
 * StandInEngine recorded for the last frame. TestHost.Reboot restarts the game on the same saved
 * data, so each test that reboots checks what lasts through a restart: log flags, debug tags, the
 * active save slot, parameter overrides and analytics counts. A page is reached by opening the
 * overlay, expanding its category and clicking the page, and the result is read two frames after a
 * click.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelreRen;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// Debug overlay, in-game log, save slots (issue 5), saving and game parameters (6), analytics (7).
public class DebugTests
{
    /// <summary>
    /// Steps the engine and returns the lines drawn in the last frame, each as kind and text, for
    /// example "Toggle: Debugging [x]" or "Button: Close".
    /// </summary>
    private static IReadOnlyList<string> Frame(int frames = 1)
    {
        StandInEngine.Step(frames);
        return StandInEngine.LastGUI;
    }

    /// <summary>
    /// Reads the GUI two frames after the click, and the assertions on page changes read this later
    /// frame.
    /// </summary>
    private static IReadOnlyList<string> Click(string text)
    {
        StandInEngine.ClickGUI(text);
        return Frame(2);
    }

    private static void Tap(float x, float y)
    {
        StandInEngine.Touch(new Vector2(x, y));
        StandInEngine.Step();
    }

    /// <summary>
    /// Clicks the category only when its toggle is not already shown as expanded ("[x]"), because
    /// clicking an open toggle flips it shut and hides the page button.
    /// </summary>
    private static void OpenPage(string category, string page)
    {
        DebugManager.Instance.OpenDebugManager();
        Frame();
        if (!StandInEngine.LastGUI.Contains("Toggle: " + category + " [x]"))
            Click(category);
        Click(page);
    }

    /// <summary>
    /// Screen coordinates start at the bottom left, so the taps go top left, top right, bottom
    /// right, bottom left. A centre tap inside that sequence keeps the overlay closed. The four
    /// corners in that order with nothing between them open it, with Debugging expanded and Tuning
    /// collapsed.
    /// </summary>
    [Fact]
    public void CornerTapsOpenTheOverlayOnItsPages()
    {
        TestHost.Boot();
        Tap(0, Screen.height);
        Tap(Screen.width, Screen.height);
        Tap(Screen.width / 2f, Screen.height / 2f);
        Tap(Screen.width, 0);
        Tap(0, 0);
        Assert.DoesNotContain("Button: Close", StandInEngine.LastGUI);

        Tap(0, Screen.height);
        Tap(Screen.width, Screen.height);
        Tap(Screen.width, 0);
        Tap(0, 0);
        var gui = StandInEngine.LastGUI;
        Assert.Contains("Toggle: Debugging [x]", gui);
        Assert.Contains("Toggle: Tuning [ ]", gui);
        Assert.Contains("Button: Ingame Log", gui);

        // On the Ingame Log page, picking x1.7 in the scale grid marks it selected, Back returns
        // to the page list and Close hides the overlay.
        Assert.Contains("Toggle: Keep logs [ ]", Click("Ingame Log"));
        Assert.Contains("Grid: x0.9 | x1.3 | [x1.7]", Click("x1.7"));
        Assert.Contains("Button: Ingame Log", Click("Back"));
        Assert.DoesNotContain("Button: Close", Click("Close"));
    }

    /// <summary>
    /// A password set on the settings asset during the scene makes the overlay open on an empty
    /// field instead of the pages. Tapping the UI button that carries DebugManagerButton opens it.
    /// Typing "12" keeps the pages hidden, and "1234" shows them.
    /// </summary>
    [Fact]
    public void PasswordHidesThePagesUntilTyped()
    {
        UnityEngine.UI.Button button = null;
        TestHost.Boot(() =>
        {
            ScriptableObject.CreateInstance<DebugManagerSettings>().DebugManagerPassword = "1234";
            button = new GameObject("Debug").AddComponent<UnityEngine.UI.Button>();
            button.gameObject.AddComponent<DebugManagerButton>();
        });
        StandInEngine.Tap(button);
        var gui = Frame();
        Assert.Contains("Field: ", gui);
        Assert.DoesNotContain("Button: Ingame Log", gui);

        StandInEngine.TypeGUI("12");
        Assert.DoesNotContain("Button: Ingame Log", Frame(2));
        StandInEngine.TypeGUI("1234");
        Assert.Contains("Button: Ingame Log", Frame(2));
    }

    /// <summary>
    /// Keep logs and Show log overlay are switched on and the log is cleared, so after Close the
    /// overlay counts only the new error. After Reboot the overlay still shows a fresh count
    /// holding the one warning, and Keep logs is still checked.
    /// </summary>
    [Fact]
    public void LogOverlayCountsErrorsAndItsFlagsAreKept()
    {
        TestHost.Boot();
        OpenPage("Debugging", "Ingame Log");
        StandInEngine.ClickGUI("Keep logs");
        StandInEngine.ClickGUI("Show log overlay");
        StandInEngine.ClickGUI("Clear logs");
        Frame();
        Click("Close");
        Debug.LogError("boom");
        Assert.Contains("Label: Errors: 1", Frame(2));

        TestHost.Reboot();
        Debug.LogWarning("kept");
        Assert.Contains("Label: Warnings: 1", Frame());
        OpenPage("Debugging", "Ingame Log");
        Assert.Contains("Toggle: Keep logs [x]", StandInEngine.LastGUI);
    }

    [Fact]
    public void TagsAreKeptBetweenSessions()
    {
        TestHost.Boot();
        // GetTagOrDefault gives the default 7 while the tag is unset, and the value 3 set through
        // DebugManagerTag is read back after Reboot.
        Assert.Equal(7, DebugManager.Instance.GetTagOrDefault("Level", 7));
        DebugManager.Instance.DebugManagerTag["Level"] = 3;
        TestHost.Reboot();
        Assert.Equal(3, DebugManager.Instance.GetTagOrDefault("Level", 7));
    }

    /// <summary>
    /// Switching Shown on draws nothing until NotifyChange is called, after which the handler's
    /// label appears.
    /// </summary>
    [Fact]
    public void OnGUIManagerPollsShouldShowOnlyAfterNotifyChange()
    {
        TestHost.Boot();
        var handler = new Handler();
        OnGUIManager.Instance.RegisterOnGUIHandler(handler);
        Assert.DoesNotContain("Label: handler", Frame());
        handler.Shown = true;
        Assert.DoesNotContain("Label: handler", Frame());
        OnGUIManager.NotifyChange();
        Assert.Contains("Label: handler", Frame());
    }

    private class Handler : IOnGUIHandler
    {
        public bool Shown;
        public bool ShouldShow() => Shown;
        public void OnGUINoAlloc() => GUILayout.Label("handler");
    }

    /// <summary>
    /// The new slot becomes active, but Default stays current for this run; after Reboot the game
    /// runs on Second. Its analytics data starts at one session, whereas the analytics test shows a
    /// reboot on the same slot counting on from the saved number.
    /// </summary>
    [Fact]
    public void SaveManagerCreatesASlotAndActivatesItForTheNextStart()
    {
        TestHost.Boot();
        OpenPage("Debugging", "Save Manager");
        Assert.Contains("Label: Default (current) (active)", StandInEngine.LastGUI);
        StandInEngine.TypeGUI("Second");
        var gui = Click("Create slot");
        Assert.Contains("Label: Second", gui);
        Assert.Contains("Label: Default (current)", Click("Activate Second"));
        Assert.Contains("Label: Second (active)", StandInEngine.LastGUI);

        TestHost.Reboot();
        Assert.Equal("Second", YSRVSaveSystem.CurrentSlot);
        Assert.Equal(1, AnalyticManager.Instance.AnalyticsSaveData.SessionAmount);
    }

    /// <summary>
    /// ShootRange defaults to 15, and an override changes what the list, GetValue and the float
    /// cast all return. Both overrides, a float and a colour, come back after Reboot. Reset on the
    /// parameter drops its override, so after the next Reboot the value is 15 again.
    /// </summary>
    [Fact]
    public void OverridesAreReadThroughParametersAndReferencesAndKept()
    {
        TestHost.Boot();
        var reference = new GameParameterReference<float>();
        // The inspector sets the field name.
        reference.Set("m_variableName", "ShootRange");
        Assert.Equal(15f, (float)reference);

        GameParametersManager.AddOverride("ShootRange", 30f);
        GameParametersManager.AddOverride("ZombieBloodColor", Color.green);
        Assert.Equal(30f, GameParameterList.Get().ShootRange.Value);
        Assert.Equal(30f, reference.GetValue());
        Assert.Equal(30f, (float)reference);

        TestHost.Reboot();
        Assert.Equal(2, GameParametersManager.GetOverrideCount());
        Assert.Equal(30f, GameParameterList.Get().ShootRange.Value);
        Assert.Equal(Color.green, GameParameterList.Get().ZombieBloodColor.Value);
        GameParameterList.Get().ShootRange.Reset();
        TestHost.Reboot();
        Assert.Equal(15f, GameParameterList.Get().ShootRange.Value);
    }

    /// <summary>
    /// Scene runs at each boot and makes a new asset each time under the resource name Sheet. The
    /// colour saved under the first instance is found under the second, so the saved key is matched
    /// to the asset registered in the current run.
    /// </summary>
    [Fact]
    public void SavedDataKeepsLoadedAssetsAsTheSameInstances()
    {
        GameParameterSettings asset = null;
        void Scene()
        {
            asset = ScriptableObject.CreateInstance<GameParameterSettings>();
            asset.name = "Sheet";
            StandInEngine.RegisterResource("Sheet", asset);
        }
        TestHost.Boot(Scene);
        YSRVSaveSystem.LoadOrCreate("YSRV_Assets.sav", new Dictionary<Object, Color>())[asset] = Color.red;
        TestHost.Reboot(Scene);
        Assert.Equal(Color.red, YSRVSaveSystem.LoadOrCreate("YSRV_Assets.sav", new Dictionary<Object, Color>())[asset]);
    }

    /// <summary>
    /// Typing an empty search shows every parameter. The grid has one cell per GameParameterList
    /// field whose type is an IGameParameter, with ShootRange selected and its value 15 shown.
    /// Searching "zombie" hides ShootRange, and MaxZombieSpeed then shows 20.
    /// </summary>
    [Fact]
    public void ParameterListShowsEveryParameterAndFiltersBySearch()
    {
        TestHost.Boot();
        OpenPage("Tuning", "Game Parameters");
        StandInEngine.TypeGUI("");
        var gui = Frame();
        var grid = gui.Single(line => line.StartsWith("Grid: [ShootRange] | InvicibilityCooldown"));
        Assert.Equal(typeof(GameParameterList).GetFields().Count(f => typeof(IGameParameter).IsAssignableFrom(f.FieldType)), grid.Split(" | ").Length);
        Assert.Contains("Field: 15", gui);
        Assert.Contains("Label: Data Overridden: False", gui);

        StandInEngine.TypeGUI("zombie");
        Assert.DoesNotContain("Field: 15", Frame());
        Assert.Contains("Field: 20", Click("MaxZombieSpeed"));
        Assert.Contains("Label: ZombieBloodColor", Click("ZombieBloodColor"));
    }

    /// <summary>
    /// Export writes the sheet to ParameterSheets/&lt;SheetId&gt;.csv under the data path. The test
    /// edits the quoted ShootRange row from 15 to 30 and imports it; only that changed row becomes
    /// an override, so the count is 1.
    /// </summary>
    [Fact]
    public void ExportedSheetImportsBackAsOverrides()
    {
        TestHost.Boot();
        GameParameterSettings.Get().SheetId = "Sheet";
        OpenPage("Tuning", "Game Parameters");
        Click("Export CSV");
        var sheet = Path.Combine(TestHost.DataPath, "ParameterSheets", "Sheet.csv");
        File.WriteAllText(sheet, File.ReadAllText(sheet).Replace("\"ShootRange\",\"15\"", "\"ShootRange\",\"30\""));
        Click("Import CSV from Sheet");
        Assert.Equal(30f, GameParameterList.Get().ShootRange.Value);
        Assert.Equal(1, GameParametersManager.GetOverrideCount());
    }

    /// <summary>
    /// The log handler is added after boot, so only messages from then on are collected. Pausing
    /// and resuming counts a new session (1 to 2), and 30 frames add at least 0.4 s of play time. A
    /// design event is logged as "[Analytics] level_end: 3". By the Reboot two session_end lines
    /// have been logged, and the restart counts session 3 with the total play time kept.
    /// </summary>
    [Fact]
    public void AnalyticsCountsSessionsAndTimeAndForwardsEvents()
    {
        var logs = new List<string>();
        TestHost.Boot(() => new GameObject("Analytics").AddComponent<AnalyticsDebugHandler>());
        Application.logMessageReceived += (message, stack, type) => logs.Add(message);
        var data = AnalyticManager.Instance.AnalyticsSaveData;
        Assert.Equal(1, data.SessionAmount);
        StandInEngine.Pause(true);
        StandInEngine.Pause(false);
        Assert.Equal(2, data.SessionAmount);
        var time = data.TotalGameTime;
        StandInEngine.Step(30);
        Assert.True(data.TotalGameTime >= time + 0.4f);

        AnalyticManager.Instance.TrackDesignEvent("level_end", 3);
        Assert.Contains("[Analytics] level_end: 3", logs);
        StandInEngine.Pause(true);
        TestHost.Reboot();
        Assert.Equal(2, logs.Count(log => log.StartsWith("[Analytics] session_end")));
        Assert.Equal(3, AnalyticManager.Instance.AnalyticsSaveData.SessionAmount);
        Assert.True(AnalyticManager.Instance.AnalyticsSaveData.TotalGameTime >= time + 0.4f);
    }
}
