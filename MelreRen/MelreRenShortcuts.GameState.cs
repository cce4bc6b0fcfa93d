[Il2CppDummyDll.TokenAttribute(Token = "0x2000002")]
public static partial class MelreRenShortcuts{
  internal static MelreRen.GameStateManager s_gameStateManager;
/// <summary>
/// Returns the static field as it is, so callers like the screen transition step get null until the
/// field is assigned.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x17000001")]
  public static MelreRen.GameStateManager GameStateManager {
    [Il2CppDummyDll.TokenAttribute(Token = "0x6000001")]
    [Il2CppDummyDll.AddressAttribute(RVA = "0x17C55C8", Offset = "0x17C55C8", VA = "0x17C55C8")]
    get {
      return s_gameStateManager;
    }
  }
}
