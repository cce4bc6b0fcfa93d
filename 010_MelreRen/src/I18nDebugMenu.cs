using Il2CppDummyDll;
using UnityEngine;
namespace MelreRen
{
	/// <summary>
	/// Debug screen for picking a language while the game runs.
	/// </summary>
	public class I18nDebugMenu : IDebugMenu
	{
		/// <summary>
		/// Set when the chosen change needs a restart to take full effect.
		/// </summary>
		[Token(Token = "0x4000005")]
		[FieldOffset(Offset = "0x8")]
		private bool m_needReboot;

		/// <summary>
		/// Kept across frames so the language list keeps its scroll position.
		/// </summary>
		[Token(Token = "0x4000006")]
		[FieldOffset(Offset = "0xC")]
		private Vector2 m_scrollPosition;

		[Token(Token = "0x6000010")]
		[Address(RVA = "0x1732DFC", Offset = "0x1732DFC", VA = "0x1732DFC", Slot = "4")]
		public string GetUIName()
		{
			return null;
		}

		[Token(Token = "0x6000011")]
		[Address(RVA = "0x1732E48", Offset = "0x1732E48", VA = "0x1732E48", Slot = "5")]
		public string[] GetUICategories()
		{
			return null;
		}

		[Token(Token = "0x6000012")]
		[Address(RVA = "0x1732F24", Offset = "0x1732F24", VA = "0x1732F24", Slot = "6")]
		public void OnDebugGUI()
		{
		}

		[Token(Token = "0x6000013")]
		[Address(RVA = "0x1733800", Offset = "0x1733800", VA = "0x1733800", Slot = "7")]
		public bool IsMenuUsable()
		{
			return default(bool);
		}
	}
}
