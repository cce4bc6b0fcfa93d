/*
 * Exercises the game state manager, the rewarded-ad and purchase buttons, notification scheduling
 * and native rating, each as an xUnit fact on a freshly booted TestHost. Scene boots with one
 * LOBBY-to-INGAME transition and registered settings resources, checks the machine starts in
 * LOADING, and moves it to LOBBY, so every state test starts from LOBBY and changes only that
 * transition through its configure callback. Frames and seconds advance only through explicit
 * StandInEngine step calls, so each pending change (exit steps, interstitials, screen transitions,
 * delayed views) is checked before and after the advance. Remembered flags are checked by
 * rebooting the host and reading them again.
 */
using System;
using System.Collections.Generic;
using Google.Play.Review;
using MelreRen;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// Game state machine (issue 8), rewarded ad and purchase buttons (9), notifications and rating (10).
public class ServicesTests
{
    /// <summary>
    /// About-to-exit step that keeps the blocker action it is given and answers Wait, so the state
    /// change stays pending until the test calls Resume on the kept action.
    /// </summary>
    private class HoldStep : IBlockerActionStep<EGameState, EGameState>
    {
        public BlockerAction<EGameState, EGameState> Held;
        public EBlockerActionStepResult OnBlockerState(BlockerAction<EGameState, EGameState> b, EGameState n, EGameState o)
        {
            // The stored action is the test's only handle for releasing the hold later.
            Held = b;
            return EBlockerActionStepResult.Wait;
        }
    }

    /// <summary>
    /// Reads a private field by name through TestHost.Field reflection and casts it to UnityEvent;
    /// the cast throws if the field holds any other type.
    /// </summary>
    private static UnityEvent Event(object target, string field) => (UnityEvent)TestHost.Field(target, field).GetValue(target);

    // A component on a new object, its fields set before it wakes (a prefab stays asleep).
    private static T Make<T>(Action<T> setup = null, bool wake = true) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // Unity runs Awake and OnEnable only on active objects, so AddComponent on this inactive
        // object leaves the component unwoken while setup writes its fields; SetActive(wake) then
        // wakes it, or keeps it inactive when wake is false.
        go.SetActive(false);
        var component = go.AddComponent<T>();
        setup?.Invoke(component);
        go.SetActive(wake);
        return component;
    }

    /// <summary>
    /// An inactive UIView whose private m_name is the given name, used as a prefab entry in the UI
    /// settings.
    /// </summary>
    private static UIView Prefab(string name) => Make<UIView>(view => view.Set("m_name", name), false);

    // Settings with one LOBBY to INGAME transition that hides "Menu" and shows "Game"; views are prefabs.
    private static void Scene(Action<GameStateTransitionDefinition> configure = null)
    {
        // InstantAction is set on both views by View, so hiding Menu and showing Game need no
        // extra frames unless a test adds a Delay.
        var transition = new GameStateTransitionDefinition
        {
            FromStates = new[] { EGameState.LOBBY },
            ToStates = new[] { EGameState.INGAME },
            OnEnterToStatesViewToHide = new[] { View("Menu") },
            OnEnterToStatesViewToShow = new[] { View("Game") },
        };
        // configure mutates this same transition object before it is placed in the settings, so a
        // test's changes are what the manager reads.
        configure?.Invoke(transition);
        // The assets callback registers GameStateSettings and UIFrameworkSettings under those
        // resource names during Boot.
        TestHost.Boot(assets: () =>
        {
            var settings = ScriptableObject.CreateInstance<GameStateSettings>();
            settings.StateTransition = new[] { transition };
            StandInEngine.RegisterResource("GameStateSettings", settings);
            var ui = ScriptableObject.CreateInstance<UIFrameworkSettings>();
            ui.UIViewPrefabs.AddRange(new[] { Prefab("Menu"), Prefab("Game"), Prefab("Fade") });
            StandInEngine.RegisterResource("UIFrameworkSettings", ui);
        });
        Assert.Equal(EGameState.LOADING, States.State);
        // The only transition leaves LOBBY, so the machine must be in LOBBY before a test asks for
        // INGAME.
        States.SetState(EGameState.LOBBY);
    }

    private static UIViewNameDelay View(string name) => new UIViewNameDelay { ViewName = new UIViewName { Name = name }, InstantAction = true };

    private static GameStateManager States => MelreRenShortcuts.GameStateManager;

    [Fact]
    public void SetStateRunsCallbacksInPriorityOrderSwitchesTheTransitionViewsAndSaves()
    {
        // SaveGameData on the transition is what writes the Inventory key; the check before
        // SetState shows it is absent until the change.
        Scene(t => t.SaveGameData = true);
        var views = UIViewManager.GetInstance();
        var menu = views.ShowView("Menu", true);
        var calls = new List<string>();
        // The delegate is kept in a variable so the very same instance is passed to Unregister; it
        // never appears in calls.
        OrderedAction<EGameState, EGameState>.Del removed = (n, o) => calls.Add("removed");
        States.RegisterOnEnterState(EGameState.INGAME, (n, o) => calls.Add("low"), -1);
        States.RegisterOnEnterState(EGameState.INGAME, (n, o) => calls.Add("high"), 5);
        States.RegisterOnEnterState(EGameState.INGAME, removed);
        States.UnregisterOnEnterState(EGameState.INGAME, removed);
        States.RegisterOnExitState(EGameState.LOBBY, (n, o) => calls.Add("exit " + n));
        States.OnStateChanged.Add((n, o) => calls.Add(o + ">" + n));
        Assert.False(ES3.KeyExists("Inventory"));

        States.SetState(EGameState.INGAME);
        // Exit callbacks get the new state as n, giving "exit INGAME"; priority 5 runs before -1;
        // OnStateChanged runs last and formats old>new as "LOBBY>INGAME".
        Assert.Equal(new[] { "exit INGAME", "high", "low", "LOBBY>INGAME" }, calls);
        Assert.Equal(EGameState.INGAME, States.State);
        Assert.False(menu.IsVisible);
        Assert.True(views.GetView("Game").IsVisible);
        Assert.True(ES3.KeyExists("Inventory"));
        StandInEngine.StepSeconds(1f);
        // Precision 1 compares to one decimal place, so small frame-time drift around 1 s still
        // passes.
        Assert.Equal(1f, States.GetTimeSinceStateEnter(EGameState.INGAME), 1);
    }

    [Fact]
    public void DelayedViewShowsOnlyAfterItsDelay()
    {
        // Delay 0.5 s on the Game entry: at 0.3 s no view is active, at 0.6 s Game is.
        Scene(t => t.OnEnterToStatesViewToShow[0].Delay = 0.5f);
        States.SetState(EGameState.INGAME);
        StandInEngine.StepSeconds(0.3f);
        Assert.Null(UIViewManager.GetActiveView<UIView>());
        StandInEngine.StepSeconds(0.3f);
        Assert.Equal("Game", UIViewManager.GetActiveView<UIView>().name);
    }

    [Fact]
    public void AboutToExitStepHoldsTheStateUntilItResumes()
    {
        Scene();
        var step = new HoldStep();
        States.RegisterOnAboutToExitStateStep(EGameState.LOBBY, step);
        States.SetState(EGameState.INGAME);
        // Three frames pass with the step still waiting; Resume completes the change at once, as
        // the next assertion runs with no further step.
        StandInEngine.Step(3);
        Assert.Equal(EGameState.LOBBY, States.State);
        step.Held.Resume();
        Assert.Equal(EGameState.INGAME, States.State);
    }

    [Fact]
    public void InterstitialHoldsTheChangeUntilTheAdReportsAndIsSkippedWithoutAnAd()
    {
        // With an interstitial available the change waits for the ad's result; even a Skipped
        // result lets it go through.
        Scene(t => t.DisplayInterstitial = true);
        AdManager.SetInterstitialAvailable(true);
        States.SetState(EGameState.INGAME);
        StandInEngine.Step(3);
        Assert.Equal(EGameState.LOBBY, States.State);
        AdManager.ReportInterstitialResult(AdManager.EInterstitialAdResult.Skipped);
        Assert.Equal(EGameState.INGAME, States.State);

        // Booting again without marking an interstitial available makes the same transition
        // complete immediately.
        Scene(t => t.DisplayInterstitial = true);
        States.SetState(EGameState.INGAME);
        Assert.Equal(EGameState.INGAME, States.State);
    }

    [Fact]
    public void ScreenTransitionCoversTheChangeForItsDuration()
    {
        Scene(t =>
        {
            t.UseScreenTransition = true;
            // Duration 0.5 s: the Fade view shows at once, the state is still LOBBY at 0.3 s, and
            // at 0.6 s it is INGAME with Fade hidden again.
            t.ScreenTransitionDefinition = new ScreenTransitionDefinition { TransitionView = View("Fade").ViewName, Duration = 0.5f };
        });
        States.SetState(EGameState.INGAME);
        Assert.True(UIViewManager.GetView<UIView>("Fade").IsVisible);
        StandInEngine.StepSeconds(0.3f);
        Assert.Equal(EGameState.LOBBY, States.State);
        StandInEngine.StepSeconds(0.3f);
        Assert.Equal(EGameState.INGAME, States.State);
        Assert.False(UIViewManager.GetView<UIView>("Fade").IsVisible);
    }

    [Fact]
    public void StateTimerOverlayShowsTheStateAndItsSeconds()
    {
        Scene();
        // StateDefinitions is indexed by the enum's int value, so only INGAME shows a timer; the
        // first frame proves LOBBY's label is absent.
        GameStateSettings.Instance.StateDefinitions[(int)EGameState.INGAME].DisplayStateTimer = true;
        StandInEngine.Step();
        Assert.DoesNotContain(StandInEngine.LastGUI, line => line.Contains("LOBBY"));
        States.SetState(EGameState.INGAME);
        StandInEngine.StepSeconds(2f);
        // After 2 s in INGAME the label shows the state name and seconds to one decimal.
        Assert.Contains("Label: INGAME 2.0s", StandInEngine.LastGUI);
    }

    [Fact]
    public void RewardedAdRewardsOnlyTheTappedButtonOnceAfterTwoShows()
    {
        TestHost.Boot();
        AdManager.SetRewardedAvailable(true);
        var tapped = Make<RewardedAdButton>();
        var other = Make<RewardedAdButton>();
        int rewards = 0, otherRewards = 0;
        tapped.OnRewarded.AddListener(() => rewards++);
        other.OnRewarded.AddListener(() => otherRewards++);
        // Both buttons are shown twice, interleaved; only the tapped one is rewarded, once, so
        // repeated OnShow calls add no extra listeners.
        foreach (var button in new[] { tapped, other, tapped, other }) button.OnShow();

        StandInEngine.Tap(tapped.GetComponent<Button>());
        AdManager.ReportRewardedResult(AdManager.ERewardedAdResult.Success);
        Assert.Equal((1, 0), (rewards, otherRewards));
    }

    [Fact]
    public void RewardedAdFailsWithoutAnAdAndWhenSkipped()
    {
        TestHost.Boot();
        // A button is made and destroyed and OnInitialized is fired by hand before the tested
        // button exists, which is then made while no rewarded ad is available.
        UnityEngine.Object.Destroy(Make<RewardedAdButton>().gameObject);
        StandInEngine.Step();
        AdManager.OnInitialized.Invoke();
        var button = Make<RewardedAdButton>();
        int rewards = 0, fails = 0;
        button.OnRewarded.AddListener(() => rewards++);
        button.OnRewardFail.AddListener(() => fails++);
        // With no ad the button is not interactable, yet a direct OnClick still raises
        // OnRewardFail once.
        Assert.False(button.GetComponent<Button>().interactable);
        button.OnClick();
        Assert.Equal(1, fails);

        AdManager.SetRewardedAvailable(true);
        StandInEngine.Tap(button.GetComponent<Button>());
        AdManager.ReportRewardedResult(AdManager.ERewardedAdResult.Skipped);
        // A Skipped result adds a second failure and no reward.
        Assert.Equal((0, 2), (rewards, fails));
    }

    [Fact]
    public void PurchaseButtonWaitsForTheStoreThenFailsUnpaidAndOwnsWhatTheTestPaid()
    {
        TestHost.Boot();
        var price = Make<TMPro.TextMeshProUGUI>();
        var loading = new GameObject("Loading");
        // Fields are written by Make while the button is inactive, before it wakes.
        var button = Make<IAPPurchaseButton>(b =>
        {
            b.Set("m_productID", "no_ads");
            b.Set("m_priceDisplay", price);
            b.Set("m_loadingIndicator", loading);
        });
        var events = new List<string>();
        foreach (var name in new[] { "m_onBuySuccess", "m_onBuyError", "m_onOwned" })
            Event(button, name).AddListener(() => events.Add(name));
        var tap = button.GetComponent<Button>();
        // Before the store initializes the button is disabled and the loading indicator is active.
        Assert.False(tap.interactable);
        Assert.True(loading.activeSelf);

        // Initializing with a matching product enables the button, hides the indicator and copies
        // the product's price string into the text.
        IAP.Initialize(true, new Product("no_ads", "$1.99"));
        Assert.True(tap.interactable);
        Assert.False(loading.activeSelf);
        Assert.Equal("$1.99", price.text);

        // First tap has no approved purchase and fails; after ApproveNextPurchase the second tap
        // succeeds; the third tap reports the product as owned.
        StandInEngine.Tap(tap);
        IAP.ApproveNextPurchase();
        StandInEngine.Tap(tap);
        StandInEngine.Tap(tap);
        Assert.Equal(new[] { "m_onBuyError", "m_onBuySuccess", "m_onOwned" }, events);
    }

    [Fact]
    public void PurchaseButtonOwnsAnIdenticalProductBoughtElsewhere()
    {
        TestHost.Boot();
        IAP.Initialize(true, new Product("no_ads", "$1.99"), new Product("no_ads_promo", "$0.99"));
        // Listing no_ads_promo as identical means buying it directly through IAP.BuyProduct, with
        // no callback, raises m_onOwned exactly once.
        var button = Make<IAPPurchaseButton>(b => b.Set("m_identicalProductIds", new[] { "no_ads_promo" }));
        int owned = 0;
        Event(button, "m_onOwned").AddListener(() => owned++);
        IAP.ApproveNextPurchase();
        IAP.BuyProduct("no_ads_promo", null);
        Assert.Equal(1, owned);
    }

    [Fact]
    public void RestoreButtonEnabledAfterAnEarlierInitRestores()
    {
        TestHost.Boot();
        IAP.Initialize(true, new Product("no_ads", "$1.99"));
        var logs = new List<string>();
        Application.logMessageReceived += (message, stack, type) => logs.Add(message);
        // The button starts non-interactable and the restore button gets its m_button while
        // inactive; since IAP initialized earlier, waking makes it interactable.
        var tap = Make<Button>(b => { b.interactable = false; b.gameObject.AddComponent<IAPRestoreButton>().Set("m_button", b); });
        Assert.True(tap.interactable);
        StandInEngine.Tap(tap);
        Assert.Contains(logs, line => line.Contains("Restore purchases succeeded"));
    }

    [Fact]
    public void NotificationsAreScheduledCancelledAndTheAskIsRemembered()
    {
        TestHost.Boot();
        var notifications = NotificationManager.Instance;
        // Two notifications at different times get distinct ids; cancelling the first leaves only
        // the "Daily" one scheduled.
        var first = notifications.ScheduleNotification(DateTime.Now.AddHours(1), new NotificationSendData("Back", "Chest"));
        var second = notifications.ScheduleNotification(DateTime.Now.AddDays(1), new NotificationSendData("Daily", "Gift"));
        Assert.NotEqual(first, second);
        notifications.CancelSingleNotification(first);
        Assert.Equal("Daily", Assert.Single(AndroidNotificationCenter.ScheduledNotifications).Value.Title);

        bool? answer = null;
        Assert.False(notifications.HasAlreadyAskedAuthorization);
        // The answer arrives within three frames; after a reboot HasAlreadyAskedAuthorization is
        // still true, so the ask is kept across restarts.
        notifications.RequestAuthorization(allowed => answer = allowed);
        StandInEngine.Step(3);
        Assert.True(answer);
        TestHost.Reboot();
        Assert.True(NotificationManager.Instance.HasAlreadyAskedAuthorization);
    }

    [Fact]
    public void NativeRatingLaunchesTheReviewAndIsRememberedAfterARestart()
    {
        TestHost.Boot();
        var rating = RatingManager.Instance;
        InitializeRatingResult? prepared = null;
        NativeRateGameResult? rated = null;
        // InitRateRequest reports Success after two frames and does not set HasAlreadyAsked;
        // TryNativeRateGame launches exactly one review flow.
        rating.InitRateRequest(result => prepared = result);
        StandInEngine.Step(2);
        Assert.Equal(InitializeRatingResult.Success, prepared);
        Assert.False(rating.HasAlreadyAsked);
        rating.TryNativeRateGame(result => rated = result);
        StandInEngine.Step(2);
        Assert.Equal(NativeRateGameResult.Success, rated);
        Assert.Equal(1, ReviewManager.LaunchedFlows);
        // The store page URL is built from Application.identifier and recorded in
        // Application.OpenedURLs.
        rating.OpenStorePageForRating();
        Assert.Contains("market://details?id=" + Application.identifier, Application.OpenedURLs);

        TestHost.Reboot();
        Assert.True(RatingManager.Instance.HasAlreadyAsked);
    }

    [Fact]
    public void NativeRatingReportsAFailedRequestWithoutLaunching()
    {
        TestHost.Boot();
        // Forcing the flow request to fail makes the rating report Failed with no flow launched.
        ReviewManager.RequestFlowError = ReviewErrorCode.ErrorRequestingFlow;
        NativeRateGameResult? rated = null;
        RatingManager.Instance.TryNativeRateGame(result => rated = result);
        StandInEngine.Step(3);
        Assert.Equal(NativeRateGameResult.Failed, rated);
        Assert.Equal(0, ReviewManager.LaunchedFlows);
    }
}
