/*
 * Holds a game-state change while an interstitial ad plays. OnBlockerState checks the transition
 * definition. If it applies, it stores the blocker action and asks AdManager to show an ad,
 * passing OnInterstitialResult as the callback. It then returns Wait, or Continue when no ad is
 * shown. The callback takes the stored blocker and resumes it. m_currentBlocker is the only state
 * the two methods share.
 */
namespace MelreRen
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000005")]
    public class GameStateInterstitialBlockerStep : IBlockerActionStep<EGameState, EGameState>
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000008")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x8")]
        private GameStateTransitionDefinition m_stateTransitionDefinition;
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000009")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        private BlockerAction<EGameState, EGameState> m_currentBlocker;

        public GameStateInterstitialBlockerStep(GameStateTransitionDefinition stateTransitionDefinition)
        {
            m_stateTransitionDefinition = stateTransitionDefinition;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000004")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C3714", Offset = "0x17C3714", VA = "0x17C3714", Slot = "4")]
            public EBlockerActionStepResult OnBlockerState(BlockerAction<EGameState, EGameState> blockerAction, EGameState newState, EGameState oldState) { 
            // IsCompatibleWithStates takes the target state first, so newState and oldState are
            // passed in that order. If either check fails, the change continues at once.
            if (!m_stateTransitionDefinition.DisplayInterstitial || !m_stateTransitionDefinition.IsCompatibleWithStates(newState, oldState))
                return EBlockerActionStepResult.Continue;
            // Stored before the ad request so OnInterstitialResult can find the blocker whenever
            // the ad finishes.
            m_currentBlocker = blockerAction;
            if (AdManager.ShowInterstitial(OnInterstitialResult))
                return EBlockerActionStepResult.Wait;
            // No ad to show: the transition goes on without one.
            m_currentBlocker = null;
        return EBlockerActionStepResult.Continue;
        }
        
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000005")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C3940", Offset = "0x17C3940", VA = "0x17C3940")]
            private void OnInterstitialResult(AdManager.EInterstitialAdResult result) { 
            // The result value is never examined, so every ad outcome resumes the transition. The
            // field is cleared before Resume so no old blocker stays held once the change moves
            // on.
            BlockerAction<EGameState, EGameState> blocker = m_currentBlocker;
            m_currentBlocker = null;
            blocker.Resume();
        }
    }
}
