/*
 * Debug-menu page that shows one button per header language. Clicking one saves the choice with
 * ES3 and reloads through I18n.UpdateLanguage, and it warns when the new language uses a different
 * character set.
 */
using Il2CppDummyDll;
using UnityEngine;
namespace MelreRen
{
	public class I18nDebugMenu : IDebugMenu
	{
		/// <summary>
		/// Never reset once set, so the restart notice stays even after switching back.
		/// </summary>
		[Token(Token = "0x4000005")]
		[FieldOffset(Offset = "0x8")]
		private bool m_needReboot;

		[Token(Token = "0x4000006")]
		[FieldOffset(Offset = "0xC")]
		private Vector2 m_scrollPosition;

		[Token(Token = "0x6000010")]
		[Address(RVA = "0x1732DFC", Offset = "0x1732DFC", VA = "0x1732DFC", Slot = "4")]
		public string GetUIName()
		{
			return "Language";
		}

		[Token(Token = "0x6000011")]
		[Address(RVA = "0x1732E48", Offset = "0x1732E48", VA = "0x1732E48", Slot = "5")]
		public string[] GetUICategories()
		{
			return new[] { "Settings" };
		}

		[Token(Token = "0x6000012")]
		[Address(RVA = "0x1732F24", Offset = "0x1732F24", VA = "0x1732F24", Slot = "6")]
		public void OnDebugGUI()
		{
			GUILayout.Label("Loaded: " + I18n.LoadedLanguage);
			m_scrollPosition = GUILayout.BeginScrollView(m_scrollPosition);
			foreach (string language in I18n.SupportedLanguages)
			{
				if (GUILayout.Button(language))
				{
					// A language with another character set needs its fonts rebuilt at the next start.
					var definitions = I18nSettings.Instance.LanguageDefinitions;
					// TryGetValue yields null for a language with no definition. Two undefined
					// languages then both compare as a null char set, which counts as the same.
					definitions.TryGetValue(I18n.LoadedLanguage, out LanguageDefinition previous);
					definitions.TryGetValue(language, out LanguageDefinition next);
					m_needReboot |= previous?.CharSetName != next?.CharSetName;
					// The choice must be saved before UpdateLanguage, because Initialize reads the
					// saved value.
					ES3.Save(I18n.LANGUAGE_KEY, language);
					I18n.UpdateLanguage();
				}
			}
			GUILayout.EndScrollView();
			if (m_needReboot)
				GUILayout.Label("Restart the game to apply the new fonts.");
		}

		[Token(Token = "0x6000013")]
		[Address(RVA = "0x1733800", Offset = "0x1733800", VA = "0x1733800", Slot = "7")]
		public bool IsMenuUsable()
		{
			// The menu is unusable until a header with language columns has been parsed.
			return I18n.SupportedLanguages.Length > 0;
		}
	}
}
