using Il2CppDummyDll;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace MelreRen
{
	/// <summary>
	/// Static localization store: holds one language's strings at a time, loaded from the
	/// spreadsheet in I18nSettings and looked up by key.
	/// </summary>
	public class I18n
	{
		[Token(Token = "0x4000001")]
		[FieldOffset(Offset = "0x0")]
		private static Dictionary<string, string> s_entries;

		/// <summary>
		/// The languages a player can pick; the debug menu offers these for switching.
		/// </summary>
		[Token(Token = "0x4000004")]
		[FieldOffset(Offset = "0xC")]
		internal static string[] SupportedLanguages;

		[Token(Token = "0x17000001")]
		public static string LoadedLanguage
		{
			[Token(Token = "0x6000001")]
			[Address(RVA = "0x1731838", Offset = "0x1731838", VA = "0x1731838")]
			get;
			[Token(Token = "0x6000002")]
			[Address(RVA = "0x17318AC", Offset = "0x17318AC", VA = "0x17318AC")]
			private set;
		}

		/// <summary>
		/// Raised after a language finishes loading so on-screen labels can refresh; listeners must
		/// subscribe and unsubscribe themselves.
		/// </summary>
		[Token(Token = "0x17000002")]
		public static Action OnLanguageChanged
		{
			[Token(Token = "0x6000003")]
			[Address(RVA = "0x173192C", Offset = "0x173192C", VA = "0x173192C")]
			get;
			[Token(Token = "0x6000004")]
			[Address(RVA = "0x17319A0", Offset = "0x17319A0", VA = "0x17319A0")]
			set;
		}

		[Token(Token = "0x6000005")]
		[Address(RVA = "0x1731A20", Offset = "0x1731A20", VA = "0x1731A20")]
		static I18n()
		{
		}

		/// <summary>
		/// Unity calls this once at startup through RuntimeInitializeOnLoadMethod, so strings are
		/// ready without a scene object.
		/// </summary>
		[Token(Token = "0x6000006")]
		[Address(RVA = "0x1731DAC", Offset = "0x1731DAC", VA = "0x1731DAC")]
		[RuntimeInitializeOnLoadMethod]
		[Attribute(Name = "RuntimeInitializeOnLoadMethodAttribute", RVA = "0x255798", Offset = "0x255798")]
		private static void RunOnStart()
		{
		}

		[Token(Token = "0x6000007")]
		[Address(RVA = "0x1731B6C", Offset = "0x1731B6C", VA = "0x1731B6C")]
		internal static void Initialize()
		{
		}

		/// <summary>
		/// Loads the chosen language from the settings' translation file into the entry table.
		/// </summary>
		[Token(Token = "0x6000008")]
		[Address(RVA = "0x1731E7C", Offset = "0x1731E7C", VA = "0x1731E7C")]
		private static void LoadLanguage(string languageToLoad, I18nSettings settings)
		{
		}

		/// <summary>
		/// The separator comes from settings, so changing it there changes how the file must be
		/// written.
		/// </summary>
		[Token(Token = "0x6000009")]
		[Address(RVA = "0x1731F6C", Offset = "0x1731F6C", VA = "0x1731F6C")]
		private static void ParseCSV(TextAsset textAsset, string languageKey, I18nSettings settings)
		{
		}

		/// <summary>
		/// Returns which column of the header row holds the requested language key.
		/// </summary>
		[Token(Token = "0x600000A")]
		[Address(RVA = "0x1732698", Offset = "0x1732698", VA = "0x1732698")]
		private static int ParseHeader(string[] headerRow, string languageKey)
		{
			return default(int);
		}

		[Token(Token = "0x600000B")]
		[Address(RVA = "0x173278C", Offset = "0x173278C", VA = "0x173278C")]
		private static void ParseRow(string[] row, int currentLangIndex, int rowIndex)
		{
		}

		/// <summary>
		/// Looks up a key and fills in the given parameters.
		/// </summary>
		[Token(Token = "0x600000C")]
		[Address(RVA = "0x1732A3C", Offset = "0x1732A3C", VA = "0x1732A3C")]
		internal static string GetString(string key, params object[] parameters)
		{
			return null;
		}

		[Token(Token = "0x600000D")]
		[Address(RVA = "0x1732C68", Offset = "0x1732C68", VA = "0x1732C68")]
		public static bool HasKey(string key)
		{
			return default(bool);
		}

		/// <summary>
		/// Reloads text for the current language choice and notifies listeners.
		/// </summary>
		[Token(Token = "0x600000E")]
		[Address(RVA = "0x1732D18", Offset = "0x1732D18", VA = "0x1732D18")]
		internal static void UpdateLanguage()
		{
		}
	}
}
