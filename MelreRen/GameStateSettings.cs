/*
 * Holds the serialized setup for game states. GameStateSettings is a ScriptableObjectSingleton
 * with one GameStateDefinition per EGameState value and an array of transition entries. Each entry
 * gives the states it leaves and enters. It also holds flags for a screen transition, saving and
 * an interstitial, plus lists of UI views to show or hide on exit and enter. The blocker steps
 * read UseScreenTransition or DisplayInterstitial and call IsCompatibleWithStates to decide
 * whether an entry applies to a given change.
 */
namespace MelreRen
{
    [System.Serializable]
    [Il2CppDummyDll.TokenAttribute(Token = "0x200000B")]
    public class GameStateTransitionDefinition
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000019")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x8")]
        [Il2CppDummyDll.AttributeAttribute(Name = "HeaderAttribute", RVA = "0x25663C", Offset = "0x25663C")]
        [UnityEngine.SerializeField]
        private string m_transitionName;
        [Il2CppDummyDll.TokenAttribute(Token = "0x400001A")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        public EGameState[] FromStates;
        [Il2CppDummyDll.TokenAttribute(Token = "0x400001B")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
        public EGameState[] ToStates;
        [Il2CppDummyDll.TokenAttribute(Token = "0x400001C")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x14")]
        [Il2CppDummyDll.AttributeAttribute(Name = "HeaderAttribute", RVA = "0x256684", Offset = "0x256684")]
        public bool UseScreenTransition;
        [Il2CppDummyDll.TokenAttribute(Token = "0x400001D")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
        public ScreenTransitionDefinition ScreenTransitionDefinition;
        [Il2CppDummyDll.TokenAttribute(Token = "0x400001E")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x44")]
        [Il2CppDummyDll.AttributeAttribute(Name = "HeaderAttribute", RVA = "0x2566B8", Offset = "0x2566B8")]
        public bool SaveGameData;
        [Il2CppDummyDll.TokenAttribute(Token = "0x400001F")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x45")]
        public bool DisplayInterstitial;
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000020")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x48")]
        [Il2CppDummyDll.AttributeAttribute(Name = "HeaderAttribute", RVA = "0x2566EC", Offset = "0x2566EC")]
        public UIViewNameDelay[] OnExitFromStatesViewToShow;
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000021")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x4C")]
        public UIViewNameDelay[] OnExitFromStatesViewToHide;
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000022")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x50")]
        public UIViewNameDelay[] OnEnterToStatesViewToShow;
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000023")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x54")]
        public UIViewNameDelay[] OnEnterToStatesViewToHide;
        [Il2CppDummyDll.TokenAttribute(Token = "0x6000024")]
        [Il2CppDummyDll.AddressAttribute(RVA = "0x17C38AC", Offset = "0x17C38AC", VA = "0x17C38AC")]
        public bool IsCompatibleWithStates(EGameState toState, EGameState fromState) { 
        // Null arrays give false instead of reaching Array.IndexOf, which would throw on null.
        return FromStates != null && ToStates != null && System.Array.IndexOf(FromStates, fromState) >= 0 && System.Array.IndexOf(ToStates, toState) >= 0;
        }
    }
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000003")]
    public enum EGameState : int
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000002")] LOADING = 0,
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000003")] LOBBY = 1,
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000004")] INGAME = 2,
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000005")] VICTORY = 3,
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000006")] GAMEOVER = 4
    }
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000004")]
    [System.Serializable]
    public class GameStateDefinition
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000007")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x8")]
        public bool DisplayStateTimer;
    }
    [Il2CppDummyDll.TokenAttribute(Token = "0x200000A")]
    public class GameStateSettings : MelreRen.ScriptableObjectSingleton<GameStateSettings>
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000017")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
        [Il2CppDummyDll.AttributeAttribute(Name = "EnumNamedArrayAttribute", RVA = "0x2565D0", Offset = "0x2565D0")]
        [EnumNamedArray(typeof(EGameState))]
        public GameStateDefinition[] StateDefinitions = System.Array.ConvertAll((EGameState[])System.Enum.GetValues(typeof(EGameState)), state => new GameStateDefinition());
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000018")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
        public GameStateTransitionDefinition[] StateTransition;
    }
    [Il2CppDummyDll.TokenAttribute(Token = "0x200000C")]
    [System.Serializable]
    public struct UIViewNameDelay
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000024")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
        public MelreRen.UIViewName ViewName;
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000025")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x4")]
        public float Delay;
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000026")]
        [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x8")]
        public bool InstantAction;
    }
}
