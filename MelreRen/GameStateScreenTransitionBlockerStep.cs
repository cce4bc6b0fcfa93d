/*
 * Holds a game-state change behind a screen transition view. OnBlockerState goes on only when the
 * definition enables the transition, matches the state pair and a UIViewManager instance exists.
 * It then stores the blocker, starts PlayTransition on the GameStateManager reached through
 * MelreRenShortcuts, and returns Wait. The coroutine shows the view, waits Duration seconds,
 * resumes the stored blocker and hides the view. m_currentBlocker carries the blocker from
 * OnBlockerState to the coroutine.
 */
namespace MelreRen
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000009")]
    public class GameStateScreenTransitionBlockerStep : IBlockerActionStep<EGameState, EGameState>
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000015")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x8")]
        private GameStateTransitionDefinition m_stateTransitionDefinition;
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000016")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        private BlockerAction<EGameState, EGameState> m_currentBlocker;

        public GameStateScreenTransitionBlockerStep(GameStateTransitionDefinition stateTransitionDefinition)
        {
            m_stateTransitionDefinition = stateTransitionDefinition;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000022")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C5380", Offset = "0x17C5380", VA = "0x17C5380", Slot = "4")]
            public EBlockerActionStepResult OnBlockerState(BlockerAction<EGameState, EGameState> blockerAction, EGameState newState, EGameState oldState) { 
            UIViewManager viewManager = UIViewManager.GetInstance();
            // With no view manager there is nothing to show, so the transition is skipped instead
            // of blocking.
            if (!m_stateTransitionDefinition.UseScreenTransition || !m_stateTransitionDefinition.IsCompatibleWithStates(newState, oldState) || viewManager == null)
                return EBlockerActionStepResult.Continue;
            m_currentBlocker = blockerAction;
            // This step has no StartCoroutine of its own, so the coroutine runs on the
            // GameStateManager.
            MelreRenShortcuts.GameStateManager.StartCoroutine(PlayTransition(viewManager, m_stateTransitionDefinition.ScreenTransitionDefinition));
            return EBlockerActionStepResult.Wait;
        }

        // The view covers the screen for the duration; the change goes on behind it, then the view hides.
        private System.Collections.IEnumerator PlayTransition(UIViewManager viewManager, ScreenTransitionDefinition transition)
        {
            viewManager.ShowView(transition.TransitionView);
            // WaitForSeconds counts scaled game time, so a time scale of zero keeps the transition
            // waiting.
            yield return new UnityEngine.WaitForSeconds(transition.Duration);
            // The field is cleared before Resume so a later transition starts with no blocker
            // still held.
            BlockerAction<EGameState, EGameState> blocker = m_currentBlocker;
            m_currentBlocker = null;
            blocker.Resume();
            // Hiding comes after Resume, so the state change has already been started before the
            // view goes away.
            viewManager.HideView(transition.TransitionView);
        }
    }
}
