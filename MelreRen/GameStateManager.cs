/*
 * Runs the game's state machine. A persistent object, created before the first scene loads, holds
 * the current EGameState and per-state callback and step lists built in Awake. SetState starts a
 * change by running the about-to-exit blocker steps of the state being left. When those pass, the
 * old state's exit callbacks and exit-time views run, then the target's about-to-enter steps.
 * Their completion sets State, fires the entered state's callbacks and then OnStateChanged, whose
 * InternalOnStateChanged listener resets the state timer, applies enter-time views and saves when
 * the first matching transition definition asks for it.
 */
using UnityEngine.EventSystems;
namespace MelreRen
{
    /// <summary>
    /// Central state machine component; it also implements the GUI handler interface for the state
    /// timer display.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000006")]
    [Il2CppDummyDll.AttributeAttribute(Name = "AddComponentMenu", RVA = "0x256540", Offset = "0x256540")]
    [Il2CppDummyDll.AttributeAttribute(Name = "ExecutionOrderAttribute", RVA = "0x256540", Offset = "0x256540")]
    public class GameStateManager : UnityEngine.MonoBehaviour, IOnGUIHandler
    {
        /// <summary>
        /// The state being moved towards while about-to-enter steps are still running; it can
        /// differ from State until they finish.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x400000B")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
        private EGameState m_aboutToEnterState;
        /// <summary>
        /// The event and step arrays below hold one entry per state and are indexed by the
        /// EGameState value.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x400000D")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
        private OrderedAction<EGameState, EGameState>[] m_onEnterStateEvents;
        [Il2CppDummyDll.TokenAttribute(Token = "0x400000E")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x1C")]
        private BlockerAction<EGameState, EGameState>[] m_onAboutToEnterStateSteps;
        [Il2CppDummyDll.TokenAttribute(Token = "0x400000F")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
        private BlockerAction<EGameState, EGameState>[] m_onAboutToExitStateSteps;
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000010")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x24")]
        private OrderedAction<EGameState, EGameState>[] m_onExitStateEvents;
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000011")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x28")]
        private float[] m_timeSinceStateEnter;
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000006")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C39A8", Offset = "0x17C39A8", VA = "0x17C39A8")]
        [Il2CppDummyDll.AttributeAttribute(Name = "RuntimeInitializeOnLoadMethodAttribute", RVA = "0x256720", Offset = "0x256720")]
        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void RunOnStart()
        {
            // Named after the class and kept through DontDestroyOnLoad, so this manager survives
            // every scene load.
            UnityEngine.GameObject gameObject = new UnityEngine.GameObject(nameof(GameStateManager));
            DontDestroyOnLoad(gameObject);
            // AddComponent runs Awake at once on an active object, so the per-state arrays exist
            // before the shortcut is used or the GUI handler is registered.
            MelreRenShortcuts.s_gameStateManager = gameObject.AddComponent<GameStateManager>();
            OnGUIManager.Instance.RegisterOnGUIHandler(MelreRenShortcuts.s_gameStateManager);
        }
        /// <summary>
        /// Current state; only this class can set it, so every change goes through SetState.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000002")]
        public EGameState State {
            // No code sets State before the first change completes, so it starts at the enum
            // default, LOADING (0).
            [Il2CppDummyDll.TokenAttribute(Token = "0x6000007")]
            [Il2CppDummyDll.AddressAttribute(RVA = "0x17C3B88", Offset = "0x17C3B88", VA = "0x17C3B88")]
            [Il2CppDummyDll.AttributeAttribute(Name = "CompilerGeneratedAttribute", RVA = "0x256734", Offset = "0x256734")]
            get;
            [Il2CppDummyDll.TokenAttribute(Token = "0x6000008")]
            [Il2CppDummyDll.AddressAttribute(RVA = "0x17C3B90", Offset = "0x17C3B90", VA = "0x17C3B90")]
            [Il2CppDummyDll.AttributeAttribute(Name = "CompilerGeneratedAttribute", RVA = "0x256744", Offset = "0x256744")]
            private set;
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000003")]
        public GameStateDefinition StateDefinition { 
            [Il2CppDummyDll.TokenAttribute(Token = "0x6000009")]
            [Il2CppDummyDll.AddressAttribute(RVA = "0x17C3B98", Offset = "0x17C3B98", VA = "0x17C3B98")]
            get {
                // Indexes the settings array by the enum value, so with State INGAME (2) this
                // reads StateDefinitions[2].
                return GameStateSettings.Instance.StateDefinitions[(int)State];
            }
        }
        /// <summary>
        /// The initializer creates this before Awake runs, so Awake can add InternalOnStateChanged
        /// to it.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x17000004")]
        public OrderedAction<EGameState, EGameState> OnStateChanged {
            [Il2CppDummyDll.TokenAttribute(Token = "0x600000A")]
            [Il2CppDummyDll.AddressAttribute(RVA = "0x17C3C30", Offset = "0x17C3C30", VA = "0x17C3C30")]
            [Il2CppDummyDll.AttributeAttribute(Name = "CompilerGeneratedAttribute", RVA = "0x256754", Offset = "0x256754")]
            get;
        } = new OrderedAction<EGameState, EGameState>();
        [Il2CppDummyDll.TokenAttribute(Token = "0x600000B")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C3C38", Offset = "0x17C3C38", VA = "0x17C3C38")]
            private void Awake() { 
            // Counts the enum's values: five, from LOADING to GAMEOVER. This works as an index
            // range only while the values run from 0 to count-1 with no gaps.
            int stateCount = System.Enum.GetValues(typeof(EGameState)).Length;
            m_onEnterStateEvents = new OrderedAction<EGameState, EGameState>[stateCount];
            m_onAboutToEnterStateSteps = new BlockerAction<EGameState, EGameState>[stateCount];
            m_onAboutToExitStateSteps = new BlockerAction<EGameState, EGameState>[stateCount];
            m_onExitStateEvents = new OrderedAction<EGameState, EGameState>[stateCount];
            m_timeSinceStateEnter = new float[stateCount];
            // Filling every slot means the Invoke, Add and AddStep calls for any state never meet
            // a null entry.
            for (int i = 0; i < stateCount; i++)
            {
                m_onEnterStateEvents[i] = new OrderedAction<EGameState, EGameState>();
                m_onAboutToEnterStateSteps[i] = new BlockerAction<EGameState, EGameState>();
                m_onAboutToExitStateSteps[i] = new BlockerAction<EGameState, EGameState>();
                m_onExitStateEvents[i] = new OrderedAction<EGameState, EGameState>();
            }
            OnStateChanged.Add(InternalOnStateChanged);
            // Each step filters the (new, old) pair itself, so it is registered on every state it leaves.
            foreach (GameStateTransitionDefinition transition in GameStateSettings.Instance.StateTransition)
            {
                foreach (EGameState fromState in transition.FromStates)
                {
                    // A definition with both flags has its screen step registered before its
                    // interstitial step, both at priority 0.
                    if (transition.UseScreenTransition)
                        RegisterOnAboutToExitStateStep(fromState, new GameStateScreenTransitionBlockerStep(transition));
                    if (transition.DisplayInterstitial)
                        RegisterOnAboutToExitStateStep(fromState, new GameStateInterstitialBlockerStep(transition));
                }
            }
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x600000C")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C44C0", Offset = "0x17C44C0", VA = "0x17C44C0")]
            private void Start() { 
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x600000D")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C46B0", Offset = "0x17C46B0", VA = "0x17C46B0")]
            private void Update() { 
            // Only the current state's timer grows. Other states keep the value they had when
            // left, until they are entered again and reset.
            m_timeSinceStateEnter[(int)State] += UnityEngine.Time.deltaTime;
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x600000E")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C470C", Offset = "0x17C470C", VA = "0x17C470C")]
            private void InternalOnStateChanged(EGameState newState, EGameState oldState) { 
            // This runs after the entered state's own enter callbacks, so those callbacks still
            // read the value left from that state's previous stay.
            m_timeSinceStateEnter[(int)newState] = 0f;
            // ShouldShow follows the state, so the overlay polls it again.
            OnGUIManager.NotifyChange();
            HandleUIViews(newState, oldState, false);
            // The same first-match search HandleUIViews used. Saving happens only when a match
            // exists and its SaveGameData flag is set.
            GameStateTransitionDefinition transition = FindTransitionInfo(newState, oldState);
            if (transition != null && transition.SaveGameData)
            {
                YSRVSaveSystem.SaveAll();
                ItemSystem.Save();
            }
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x600000F")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C4830", Offset = "0x17C4830", VA = "0x17C4830")]
            private void HandleUIViews(EGameState newState, EGameState oldState, bool isExit) { 
            // When no definition matches the pair, the change touches no views.
            GameStateTransitionDefinition transition = FindTransitionInfo(newState, oldState);
            if (transition == null)
                return;
            // The show list is handled before the hide list, so a view named in both with zero
            // delay ends up hidden.
            HandleViewList(isExit ? transition.OnExitFromStatesViewToShow : transition.OnEnterToStatesViewToShow, true);
            HandleViewList(isExit ? transition.OnExitFromStatesViewToHide : transition.OnEnterToStatesViewToHide, false);
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000010")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C4964", Offset = "0x17C4964", VA = "0x17C4964")]
            private void HandleViewList(UIViewNameDelay[] viewsToHandle, bool shouldShow) { 
            UIViewManager viewManager = UIViewManager.GetInstance();
            // A missing list or a missing view manager skips the whole list.
            if (viewsToHandle == null || viewManager == null)
                return;
            foreach (UIViewNameDelay view in viewsToHandle)
            {
                // Only a positive delay goes through a coroutine on this component; a delay of
                // zero or less applies at once.
                if (view.Delay > 0f)
                    StartCoroutine(ChangeViewVisibilityDelayed(viewManager, view, shouldShow));
                else
                    viewManager.ChangeViewVisibility(view.ViewName, shouldShow, view.InstantAction);
            }
        }
        private System.Collections.IEnumerator ChangeViewVisibilityDelayed(UIViewManager viewManager, UIViewNameDelay view, bool shouldShow)
        {
            // WaitForSeconds counts scaled time, so a time scale of zero holds the change back
            // indefinitely.
            yield return new UnityEngine.WaitForSeconds(view.Delay);
            viewManager.ChangeViewVisibility(view.ViewName, shouldShow, view.InstantAction);
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000011")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C488C", Offset = "0x17C488C", VA = "0x17C488C")]
            private GameStateTransitionDefinition FindTransitionInfo(EGameState newState, EGameState oldState) { 
            // Returns the first definition whose FromStates hold oldState and whose ToStates hold
            // newState, or null when none does.
            foreach (GameStateTransitionDefinition transition in GameStateSettings.Instance.StateTransition)
            {
                if (transition.IsCompatibleWithStates(newState, oldState))
                    return transition;
            }
        return null;
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000012")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C4540", Offset = "0x17C4540", VA = "0x17C4540")]
            public void SetState(EGameState newState) { 
            m_aboutToEnterState = newState;
            // State still holds the old value here. The exit steps of the state being left get the
            // pair (newState, State), with OnAllExitStepPassed handed over as the continuation.
            // Calling this with the current state still runs the full exit and enter sequence.
            m_onAboutToExitStateSteps[(int)State].Invoke(newState, State, OnAllExitStepPassed);
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000013")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C4BC0", Offset = "0x17C4BC0", VA = "0x17C4BC0")]
            private void OnAllExitStepPassed(EGameState newState, EGameState oldState) { 
            // Exit callbacks of the old state run first, then its exit-time views, and only then
            // the new state's about-to-enter steps.
            m_onExitStateEvents[(int)oldState].Invoke(newState, oldState);
            HandleUIViews(newState, oldState, true);
            m_onAboutToEnterStateSteps[(int)newState].Invoke(newState, oldState, (enteredState, leftState) =>
            {
                // State changes only here, so while any exit or enter step waits, State and the
                // timer in Update still refer to the old state.
                State = enteredState;
                m_onEnterStateEvents[(int)enteredState].Invoke(enteredState, leftState);
                // OnStateChanged fires last, after the per-state enter callbacks. Its
                // InternalOnStateChanged listener applies the enter-time views and the saving.
                OnStateChanged.Invoke(enteredState, leftState);
            });
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000014")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C4CF8", Offset = "0x17C4CF8", VA = "0x17C4CF8")]
            public void RegisterOnEnterState(EGameState state, OrderedAction<EGameState, EGameState>.Del callback, int priority = 0) { 
            // Callbacks added here run inside the enter-step completion, right after State is set
            // and before any OnStateChanged listener.
            m_onEnterStateEvents[(int)state].Add(callback, priority);
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000015")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C4DA0", Offset = "0x17C4DA0", VA = "0x17C4DA0")]
            public void RegisterOnExitState(EGameState state, OrderedAction<EGameState, EGameState>.Del callback, int priority = 0) { 
            // Exit callbacks for a state run after its about-to-exit steps pass and before any
            // about-to-enter step of the target.
            m_onExitStateEvents[(int)state].Add(callback, priority);
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000016")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C4E48", Offset = "0x17C4E48", VA = "0x17C4E48")]
            public void UnregisterOnEnterState(EGameState state, OrderedAction<EGameState, EGameState>.Del callback) { 
            m_onEnterStateEvents[(int)state].Remove(callback);
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000017")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C4EE8", Offset = "0x17C4EE8", VA = "0x17C4EE8")]
            public void UnregisterOnExitState(EGameState state, OrderedAction<EGameState, EGameState>.Del callback) { 
            m_onExitStateEvents[(int)state].Remove(callback);
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000018")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C4F88", Offset = "0x17C4F88", VA = "0x17C4F88")]
            public void RegisterOnAboutToEnterStateStep(EGameState state, IBlockerActionStep<EGameState, EGameState> step, int priority = 0) { 
            // Steps added here run on every entry into the state, whatever state is left. A step
            // that cares about the source must check the old state it receives.
            m_onAboutToEnterStateSteps[(int)state].AddStep(step, priority);
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000019")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C5030", Offset = "0x17C5030", VA = "0x17C5030")]
            public void RegisterOnAboutToExitStateStep(EGameState state, IBlockerActionStep<EGameState, EGameState> step, int priority = 0) { 
            // Awake registers the transition definitions' steps through here, once for each state
            // listed in their FromStates.
            m_onAboutToExitStateSteps[(int)state].AddStep(step, priority);
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x600001A")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C50D8", Offset = "0x17C50D8", VA = "0x17C50D8")]
            public float GetTimeSinceStateEnter(EGameState state) { 
        // Seconds as summed by Update. For a state that isn't current, this is the length of its
        // last stay, or 0 if it was never entered.
        return m_timeSinceStateEnter[(int)state];
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x600001B")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C5118", Offset = "0x17C5118", VA = "0x17C5118", Slot = "4")]
            public bool ShouldShow() { 
        // Reads the current state's definition, so the timer overlay can turn on or off with each
        // change.
        return StateDefinition.DisplayStateTimer;
        }
        [Il2CppDummyDll.TokenAttribute(Token = "0x600001C")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C51C0", Offset = "0x17C51C0", VA = "0x17C51C0", Slot = "5")]
            public void OnGUINoAlloc() { 
            // Prints the enum name and the timer rounded to one decimal: INGAME after 12.34
            // seconds shows as "INGAME 12.3s".
            UnityEngine.GUILayout.Label(State + " " + GetTimeSinceStateEnter(State).ToString("0.0") + "s");
        }
    }
}
