/*
 * Exercises the UI framework end to end. Views are built from prefabs registered in the
 * UIFrameworkSettings resource and shown or hidden by name, and a Probe records the lifecycle they
 * report. Animation sequences run through the global animation manager or a looping player, and
 * buttons play their feedback under a cooldown. Safe-area insets and shine effects are checked as
 * well. Time only moves through StandInEngine.Step and StepSeconds, so each assertion follows
 * exactly the simulated time it depends on. Every test boots a fresh engine and data folder
 * through TestHost, and tests run one after another.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using MelreRen;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// UI views shown and hidden by name (issue 3), animations and button feedback (issue 4).
public class UITests
{
    /// <summary>
    /// Records each lifecycle callback as a string, so a test can check both which hooks ran and in
    /// what order.
    /// </summary>
    public class Probe : UIBehaviour
    {
        public List<string> Calls = new List<string>();
        public override void OnShow() => Calls.Add("Show");
        public override void OnFullyShown() => Calls.Add("FullyShown");
        public override void OnHiding() => Calls.Add("Hiding");
        public override void OnHidden() => Calls.Add("Hidden");
    }

    /// <summary>
    /// Keeps tracked design events as strings; the float overload appends "=value", so a count of 2
    /// for Menu reads "UIViewShow:Menu=2".
    /// </summary>
    private class Analytics : IAnalyticsHandler
    {
        public readonly List<string> Events = new List<string>();
        public void TrackDesignEvent(string eventName) => Events.Add(eventName);
        public void TrackDesignEvent(string eventName, float data) => Events.Add(eventName + "=" + data);
    }

    /// <summary>
    /// Builds a one-animation sequence that scales the target uniformly from `from` to `to` over
    /// `duration` seconds. For example, Scale(t, 1, 2) grows t from (1,1,1) to (2,2,2) over 1 s.
    /// The handler's serialized fields are filled through TestHost.Set.
    /// </summary>
    private static UIAnimationSequence Scale(UnityEngine.Object target, float from, float to, float duration = 1f)
    {
        var handler = new UIAnimationScaleHandler();
        handler.Set("m_from", new Vector3Relative { Vector3 = Vector3.one * from });
        handler.Set("m_to", new Vector3Relative { Vector3 = Vector3.one * to });
        return new UIAnimationSequence { Animations = { new UIAnimation { Target = target, Duration = duration, AnimationHandler = handler } } };
    }

    // A "Menu" view prefab whose panel has a nested canvas and a probe; it hides with a 0.2 s scale to 0.
    private static void Menu()
    {
        // Kept inactive so the prefab's components do not wake while its fields are still being
        // set.
        var root = new GameObject("MenuPrefab");
        root.SetActive(false);
        var view = root.AddComponent<UIView>();
        view.Set("m_name", "Menu");
        view.Set("m_hideAnimationSequence", Scale(root.transform, 1f, 0f, 0.2f));
        var panel = new GameObject("Panel", typeof(RectTransform));
        panel.transform.SetParent(root.transform, false);
        panel.AddComponent<UINestedCanvas>();
        panel.AddComponent<Probe>();
        // The settings asset lists the prefab under the view name "Menu"; it is passed to Boot as
        // `assets`, so it is registered before start-up.
        var ui = ScriptableObject.CreateInstance<UIFrameworkSettings>();
        ui.Set("m_uiViewPrefabs", new List<UIView> { view });
        StandInEngine.RegisterResource("UIFrameworkSettings", ui);
    }

    [Fact]
    public void NamedViewIsCreatedFromItsPrefabShownAndHiddenWithItsChildren()
    {
        TestHost.Boot(assets: Menu);
        var manager = UIViewManager.GetInstance();
        var view = manager.ShowView("Menu");
        var probe = view.GetComponentInChildren<Probe>();
        var nested = probe.GetComponent<Canvas>();
        // ShowView must hand back an instance built from the prefab, not the prefab object itself.
        Assert.NotEqual("MenuPrefab", view.gameObject.name);
        // OnShow fires during ShowView, but OnFullyShown only after a frame has run.
        Assert.Equal(new[] { "Show" }, probe.Calls);
        StandInEngine.Step();
        Assert.Equal(new[] { "Show", "FullyShown" }, probe.Calls);

        // Hiding starts on the next frame, and the nested canvas stays enabled while the 0.2 s
        // hide animation plays.
        manager.HideView("Menu");
        StandInEngine.Step();
        Assert.Equal(new[] { "Show", "FullyShown", "Hiding" }, probe.Calls);
        Assert.True(nested.enabled);
        // 0.25 s covers the whole 0.2 s hide, so Hidden has fired, the nested canvas is off, the
        // view is invisible and its scale has reached 0.
        StandInEngine.StepSeconds(0.25f);
        Assert.Equal(new[] { "Show", "FullyShown", "Hiding", "Hidden" }, probe.Calls);
        Assert.False(nested.enabled);
        Assert.False(view.IsVisible);
        Assert.Equal(0f, view.transform.localScale.x, 3);

        // A second show reuses the tracked instance and switches the nested canvas back on;
        // Calls[4] is the fifth entry, the new Show.
        Assert.Same(view, manager.ShowView("Menu"));
        Assert.True(nested.enabled);
        Assert.Equal("Show", probe.Calls[4]);
    }

    [Fact]
    public void DuplicatesOfANamedViewAreDestroyedAndTheTrackedViewKept()
    {
        TestHost.Boot(assets: Menu);
        var manager = UIViewManager.GetInstance();
        var view = manager.ShowView("Menu", true);
        // Each copy carries a UIView named "Menu"; after one frame both must compare equal to null
        // (Unity's destroyed-object check), while ShowView keeps returning the original.
        var copies = new[] { UnityEngine.Object.Instantiate(view), UnityEngine.Object.Instantiate(view) };
        StandInEngine.Step();
        Assert.All(copies, copy => Assert.True(copy == null));
        Assert.Same(view, manager.ShowView("Menu"));
    }

    [Fact]
    public void ShowCountsAreSavedAndReportedOnTheNextStart()
    {
        TestHost.Boot(assets: Menu);
        // The first start shows Menu once, and the count is stored in the data folder that Reboot
        // reuses.
        UIViewManager.GetInstance().ShowView("Menu", true);
        TestHost.Reboot(assets: Menu);
        // The handler is registered only after the restart, so it sees only the second start's
        // events: show count 1 + 1 = 2, and hide count 1.
        var analytics = new Analytics();
        AnalyticManager.Instance.RegisterAnalyticsHandler(analytics);
        UIViewManager.GetInstance().ShowView("Menu", true);
        UIViewManager.GetInstance().HideView("Menu", true);
        Assert.Contains("UIViewShow:Menu=2", analytics.Events);
        Assert.Contains("UIViewHide:Menu=1", analytics.Events);
    }

    [Fact]
    public void ScaleSequencePlaysToItsEndThroughTheGlobalManager()
    {
        TestHost.Boot();
        var target = new GameObject("Target", typeof(RectTransform)).transform;
        // The sequence scales 1 to 2 over 1 s, so halfway through, at 0.5 s, x is 1.5.
        UIViewManager.GetInstance().AnimationManager.PlayAnimationSequence(Scale(target, 1f, 2f), 0);
        StandInEngine.StepSeconds(0.5f);
        Assert.Equal(1.5f, target.localScale.x, 2);
        // After 1.1 s in total the animation has ended, and the scale must sit exactly on its end
        // value.
        StandInEngine.StepSeconds(0.6f);
        Assert.Equal(Vector3.one * 2f, target.localScale);
    }

    [Fact]
    public void AnimationSetToJumpTakesItsEndValueOnFirstPlay()
    {
        TestHost.Boot();
        var target = new GameObject("Target", typeof(RectTransform)).transform;
        var sequence = Scale(target, 1f, 2f);
        // OnPlay is called directly, without a frame, so the end value must come from
        // SetValuesImmediately alone.
        sequence.Animations[0].SetValuesImmediately = true;
        sequence.Animations[0].OnPlay(sequence, 0, true);
        Assert.Equal(Vector3.one * 2f, target.localScale);
    }

    [Fact]
    public void PunchesGiveEasedOffsetsAndStayInsideTheirSteps()
    {
        // An ADD punch at t = 0.5 with linear easing yields half of Punch: (0.2, 0.4, 0.6, 0) / 2
        // = (0.1, 0.2, 0.3, 0).
        var add = new ColorPunch { Punch = new Color(0.2f, 0.4f, 0.6f, 0f), PunchMode = PunchMode.ADD };
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0f), add.GetValue(0.5f, EasingType.Linear));
        // Whole, fractional and below-one vibrato, evaluated where the loop reaches its last step.
        foreach (float vibrato in new[] { 3f, 2.5f, 0.5f })
        {
            var punch = new Vector3Punch { Punch = Vector3.one, Vibrato = vibrato };
            punch.InitPunch(Vector3.zero);
            // Each of these vibrato values must evaluate at t = 0.95 without throwing.
            Assert.Null(Record.Exception(() => punch.GetValue(0.95f, EasingType.Linear)));
        }
    }

    [Fact]
    public void SpeedScaleAndPlayDelayKeepTheWholeAnimation()
    {
        TestHost.Boot();
        var target = new GameObject("Target", typeof(RectTransform)).transform;
        var sequence = Scale(target, 1f, 2f);
        sequence.SpeedScale = 2f;
        // The 0.5 delay and the 1 s animation run twice as fast: from 0.25 s to 0.75 s.
        UIViewManager.GetInstance().AnimationManager.PlayAnimationSequence(sequence, 0, 0.5f);
        // After 0.5 s the sped-up animation has run for 0.25 s of its 0.5 s, so it is halfway: 1 +
        // 0.5 = 1.5.
        StandInEngine.StepSeconds(0.5f);
        Assert.Equal(1.5f, target.localScale.x, 2);
        // At 0.8 s the animation is past its 0.75 s end, so x rests at 2.
        StandInEngine.StepSeconds(0.3f);
        Assert.Equal(2f, target.localScale.x, 3);
    }

    [Fact]
    public void LoopingPlayerKeepsMovingUntilStopRestoresTheTarget()
    {
        TestHost.Boot();
        var pulse = new GameObject("Pulse", typeof(RectTransform));
        var player = pulse.AddComponent<UIAnimationPlayer>();
        player.Set("m_animationSequence", Scale(pulse.transform, 1f, 2f));
        // With looping on, each 1 s cycle restarts at 1. At 2.25 s the player is 0.25 s into the
        // third cycle, so x is near 1.25; at 2.5 s it is near 1.5.
        player.Set("m_loopAnimation", true);
        player.Play();
        StandInEngine.StepSeconds(2.25f);
        Assert.InRange(pulse.transform.localScale.x, 1.2f, 1.3f);
        StandInEngine.StepSeconds(0.25f);
        Assert.InRange(pulse.transform.localScale.x, 1.45f, 1.55f);

        // After Stop(false) and one frame, the target's scale must be back to its starting
        // (1,1,1).
        player.Stop(false);
        StandInEngine.Step();
        Assert.Equal(Vector3.one, pulse.transform.localScale);
    }

    [Fact]
    public void TapPlaysEachFeedbackOnceAndTheCooldownIgnoresASecondTap()
    {
        TestHost.Boot();
        var analytics = new Analytics();
        AnalyticManager.Instance.RegisterAnalyticsHandler(analytics);
        var uiButton = new GameObject("Buy").AddComponent<UIButton>();
        int customEvents = 0;
        var customEvent = new UnityEvent();
        customEvent.AddListener(() => customEvents++);
        // One feedback definition carries sound, haptic, analytics and a custom event, so a single
        // tap can be checked across all four.
        uiButton.Set("m_defaultFeedback", new UIButton.FeedbackDefinition
            { ClickSound = "Click", HapticType = HapticTypes.LightImpact, AnalyticsEventName = "buy_pressed", CustomEvent = customEvent });
        uiButton.ClickCooldownDuration = 0.5f;
        var button = uiButton.GetComponent<Button>();

        // Two taps with no time between them fall inside the 0.5 s cooldown, so each feedback may
        // fire only once, and the button stays non-interactable meanwhile.
        StandInEngine.Tap(button);
        StandInEngine.Tap(button);
        Assert.Equal(new[] { "Click" }, MasterAudio.PlayedSounds);
        Assert.Equal(new[] { HapticTypes.LightImpact }, MMVibrationManager.Haptics);
        Assert.Equal(1, customEvents);
        Assert.Equal(1, analytics.Events.Count(e => e == "buy_pressed"));
        Assert.False(button.interactable);

        // Once 0.6 s has passed, the cooldown is over and a tap fires the feedback again, bringing
        // the event and sound counts to 2.
        StandInEngine.StepSeconds(0.6f);
        StandInEngine.Tap(button);
        Assert.Equal(2, customEvents);
        Assert.Equal(2, MasterAudio.PlayedSounds.Count);
    }

    [Fact]
    public void ButtonSwitchedOffDuringItsCooldownTakesTapsOnceTheCooldownHasPassed()
    {
        TestHost.Boot();
        var uiButton = new GameObject("Close").AddComponent<UIButton>();
        uiButton.Set("m_defaultFeedback", new UIButton.FeedbackDefinition { ClickSound = "Click" });
        uiButton.ClickCooldownDuration = 0.3f;
        int clicks = 0;
        uiButton.onClick.AddListener(() => clicks++);

        // The object is switched off during its 0.3 s cooldown. After 0.5 s it is switched back
        // on, and the second tap must still register, so the cooldown has to end even while the
        // object is inactive.
        StandInEngine.Tap(uiButton.GetComponent<Button>());
        uiButton.gameObject.SetActive(false);
        StandInEngine.StepSeconds(0.5f);
        uiButton.gameObject.SetActive(true);
        StandInEngine.Tap(uiButton.GetComponent<Button>());
        Assert.Equal(2, clicks);
        Assert.Equal(2, MasterAudio.PlayedSounds.Count);
    }

    [Fact]
    public void GraphicAssistantPlaysTheClickAnimationAndHidingResetsIt()
    {
        TestHost.Boot();
        var root = new GameObject("Popup");
        root.SetActive(false);
        var view = root.AddComponent<UIView>();
        // A nameless view, kept inactive until its children and feedback are set up.
        view.Set("m_isNameless", true);
        var go = new GameObject("Ok", typeof(RectTransform));
        go.transform.SetParent(root.transform, false);
        go.AddComponent<GraphicAssistant>();
        var feedback = new UIButton.FeedbackDefinition { ClickAnimationSequence = Scale(go.transform, 1f, 2f) };
        go.AddComponent<UIButton>().Set("m_defaultFeedback", feedback);
        root.SetActive(true);

        // The tap starts the 1 s click scale from 1 to 2. Half a second in, x is 1.5; Hide(true)
        // must then snap the button back to (1,1,1).
        StandInEngine.Tap(go.GetComponent<Button>());
        StandInEngine.StepSeconds(0.5f);
        Assert.Equal(1.5f, go.transform.localScale.x, 2);
        view.Hide(true);
        Assert.Equal(Vector3.one, go.transform.localScale);
    }

    [Fact]
    public void SafeAreaFitsThePanelToTheScreensSafeArea()
    {
        TestHost.Boot();
        // The expected offsets imply a 1080 by 1920 screen. The bottom inset is 100, and the top
        // inset is 1920 − (100 + 1700) = 120, which shows as a negative offsetMax.
        Screen.safeArea = new Rect(0f, 100f, 1080f, 1700f);
        var panel = new GameObject("Safe", typeof(RectTransform));
        panel.AddComponent<SafeArea>();
        StandInEngine.Step();
        var rect = (RectTransform)panel.transform;
        Assert.Equal(new Vector2(0f, 100f), rect.offsetMin);
        Assert.Equal(new Vector2(0f, -120f), rect.offsetMax);

        // Under a canvas scaled by 2 the same insets are half as many canvas units.
        var canvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
        canvas.scaleFactor = 2f;
        var scaled = new GameObject("ScaledSafe", typeof(RectTransform));
        scaled.transform.SetParent(canvas.transform, false);
        scaled.AddComponent<SafeArea>();
        StandInEngine.Step();
        // With a canvas scale factor of 2, the insets 100 and 120 become 100 / 2 = 50 and 120 / 2
        // = 60 canvas units.
        Assert.Equal(new Vector2(0f, 50f), ((RectTransform)scaled.transform).offsetMin);
        Assert.Equal(new Vector2(0f, -60f), ((RectTransform)scaled.transform).offsetMax);
    }

    [Fact]
    public void ShineGlowsThenRunsItsBarWhileTheViewIsVisible()
    {
        TestHost.Boot();
        var root = new GameObject("Shop");
        // Kept inactive until the shine handler is wired, then switched on so the view becomes
        // visible.
        root.SetActive(false);
        root.AddComponent<UIView>().Set("m_isNameless", true);
        var image = new GameObject("Icon", typeof(RectTransform)).AddComponent<Image>();
        image.transform.SetParent(root.transform, false);
        var shine = new ShineEffectHandler();
        shine.Set("m_elementsToShine", new Graphic[] { image });
        shine.Set("m_glowSpeed", 2f);
        shine.Set("m_barSpeed", 4f);
        shine.Set("m_delayBetweenShineAndBar", 0.1f);
        image.gameObject.AddComponent<UIShineEffect>().Set("m_shineHandler", shine);
        root.SetActive(true);

        // At a glow speed of 2, 0.25 s gives a glow of 2 × 0.25 = 0.5, and the bar has not
        // started.
        StandInEngine.StepSeconds(0.25f);
        Assert.Equal(0.5f, image.material.GetFloat("_GlowPercent"), 1);
        Assert.Equal(0f, image.material.GetFloat("_ShineBarPercent"));
        // By 0.75 s the glow has finished at 1. After the 0.1 s delay, the bar has run about 0.75
        // − 0.5 − 0.1 = 0.15 s at speed 4, which is roughly 0.6.
        StandInEngine.StepSeconds(0.5f);
        Assert.Equal(1f, image.material.GetFloat("_GlowPercent"));
        Assert.InRange(image.material.GetFloat("_ShineBarPercent"), 0.1f, 1f);
    }
}
