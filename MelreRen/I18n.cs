/*
 * Keeps one language's translations in a static dictionary and serves them by key. At startup,
 * Initialize takes the choice saved with ES3, or else maps the system language through the
 * settings. ParseCSV then splits the text asset into rows, ParseHeader picks the column, and
 * ParseRow fills s_entries. OnLanguageChanged fires after each load so that listeners can refresh.
 * s_entries, SupportedLanguages and LoadedLanguage are shared state rebuilt on every load.
 */
using Il2CppDummyDll;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
namespace MelreRen
{
	/// <summary>
	/// Static localization store: holds one language's strings at a time, loaded from the
	/// spreadsheet in I18nSettings and looked up by key. The file's header row names the languages
	/// after the key column; fields may be quoted ("" for a quote). The player's choice is kept
	/// with ES3 under LANGUAGE_KEY.
	/// </summary>
	public class I18n
	{
		/// <summary>
		/// ES3 key holding the chosen column name. The debug menu writes it and Initialize reads
		/// it.
		/// </summary>
		internal const string LANGUAGE_KEY = "I18n_Language";

		/// <summary>
		/// Holds only the loaded language's column. It is cleared at the start of every parse, so a
		/// null file leaves it empty and every lookup returns its key.
		/// </summary>
		[Token(Token = "0x4000001")]
		[FieldOffset(Offset = "0x0")]
		private static Dictionary<string, string> s_entries;

		/// <summary>
		/// Header names after the key column. The array stays empty until a file is parsed, and the
		/// debug menu builds its buttons from it.
		/// </summary>
		[Token(Token = "0x4000004")]
		[FieldOffset(Offset = "0xC")]
		internal static string[] SupportedLanguages;

		/// <summary>
		/// The header name of the column actually used, which differs from the request when the
		/// fallback applies.
		/// </summary>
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
		/// Because the setter is public, assigning with = instead of += replaces every existing
		/// subscriber.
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

		/// <summary>
		/// Starting with empty collections lets lookups and the debug menu work before any file has
		/// been parsed.
		/// </summary>
		[Token(Token = "0x6000005")]
		[Address(RVA = "0x1731A20", Offset = "0x1731A20", VA = "0x1731A20")]
		static I18n()
		{
			s_entries = new Dictionary<string, string>();
			SupportedLanguages = new string[0];
		}

		/// <summary>
		/// Unity calls this once after load, so translations are ready without any scene object.
		/// </summary>
		[Token(Token = "0x6000006")]
		[Address(RVA = "0x1731DAC", Offset = "0x1731DAC", VA = "0x1731DAC")]
		[RuntimeInitializeOnLoadMethod]
		[Attribute(Name = "RuntimeInitializeOnLoadMethodAttribute", RVA = "0x255798", Offset = "0x255798")]
		private static void RunOnStart()
		{
			Initialize();
		}

		[Token(Token = "0x6000007")]
		[Address(RVA = "0x1731B6C", Offset = "0x1731B6C", VA = "0x1731B6C")]
		internal static void Initialize()
		{
			I18nSettings settings = I18nSettings.Instance;
			// A null default means nothing has been saved. If the system language is unmapped,
			// TryGetValue leaves language null and parsing falls back to the first language.
			string language = ES3.Load<string>(LANGUAGE_KEY, null);
			if (language == null)
				settings.SystemLanguageToKey.TryGetValue(Application.systemLanguage, out language);
			LoadLanguage(language, settings);
		}

		[Token(Token = "0x6000008")]
		[Address(RVA = "0x1731E7C", Offset = "0x1731E7C", VA = "0x1731E7C")]
		private static void LoadLanguage(string languageToLoad, I18nSettings settings)
		{
			ParseCSV(settings.TranslationFile, languageToLoad, settings);
			// Fires even when the file is null and nothing was loaded.
			OnLanguageChanged?.Invoke();
		}

		[Token(Token = "0x6000009")]
		[Address(RVA = "0x1731F6C", Offset = "0x1731F6C", VA = "0x1731F6C")]
		private static void ParseCSV(TextAsset textAsset, string languageKey, I18nSettings settings)
		{
			s_entries.Clear();
			if (textAsset == null)
				return;
			List<string[]> rows = new List<string[]>();
			List<string> row = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			string text = textAsset.text;
			// Running one step past the end with a made-up '\n' flushes the last field and row
			// when the file has no trailing newline.
			for (int i = 0; i <= text.Length; i++)
			{
				char c = i < text.Length ? text[i] : '\n';
				// Inside quotes, a doubled quote becomes one quote and the second one is skipped,
				// so "a""b" yields a"b.
				if (quoted && c == '"' && i + 1 < text.Length && text[i + 1] == '"')
					field.Append(text[++i]);
				else if (c == '"')
					quoted = !quoted;
				else if (quoted || (c != settings.TranslationFileSeparator && c != '\n' && c != '\r'))
					field.Append(c);
				else if (c != '\r')
				{
					row.Add(field.ToString());
					field.Clear();
					// A blank line produces one empty field and is skipped. A line holding only a
					// separator has two fields and is kept.
					if (c == '\n' && (row.Count > 1 || row[0].Length > 0))
						rows.Add(row.ToArray());
					// A separator only ends the field, so the row stays open.
					if (c == '\n')
						row.Clear();
				}
			}
			// An unknown or missing choice falls back to the first language.
			int langIndex = Math.Max(ParseHeader(rows[0], languageKey), 1);
			LoadedLanguage = rows[0][langIndex];
			// Data rows start at 1, and i is passed along only for warning messages.
			for (int i = 1; i < rows.Count; i++)
				ParseRow(rows[i], langIndex, i);
		}

		[Token(Token = "0x600000A")]
		[Address(RVA = "0x1732698", Offset = "0x1732698", VA = "0x1732698")]
		private static int ParseHeader(string[] headerRow, string languageKey)
		{
			// Every column after the key column, in file order.
			SupportedLanguages = headerRow[1..];
			// The search starts at 1, so the key column's header is never chosen as a language.
			return Array.IndexOf(headerRow, languageKey, 1);
		}

		[Token(Token = "0x600000B")]
		[Address(RVA = "0x173278C", Offset = "0x173278C", VA = "0x173278C")]
		private static void ParseRow(string[] row, int currentLangIndex, int rowIndex)
		{
			// A row too short for the chosen column is skipped, so looking up its key returns the
			// key itself.
			if (row.Length <= currentLangIndex)
				Debug.LogWarning($"[I18n] Row {rowIndex} ({row[0]}) has no column {currentLangIndex}");
			else if (!s_entries.TryAdd(row[0], row[currentLangIndex]))
				Debug.LogWarning($"[I18n] Row {rowIndex}: duplicate key {row[0]}");
		}

		[Token(Token = "0x600000C")]
		[Address(RVA = "0x1732A3C", Offset = "0x1732A3C", VA = "0x1732A3C")]
		internal static string GetString(string key, params object[] parameters)
		{
			// A missing key is returned as-is, so untranslated text shows its key.
			if (!s_entries.TryGetValue(key, out string value))
				return key;
			// Formatting is applied only when arguments are given, so braces in a translation used
			// without arguments stay literal. For example, "Hi {0}" with ["World"] gives "Hi
			// World".
			return parameters == null || parameters.Length == 0 ? value : string.Format(value, parameters);
		}

		[Token(Token = "0x600000D")]
		[Address(RVA = "0x1732C68", Offset = "0x1732C68", VA = "0x1732C68")]
		public static bool HasKey(string key)
		{
			return s_entries.ContainsKey(key);
		}

		[Token(Token = "0x600000E")]
		[Address(RVA = "0x1732D18", Offset = "0x1732D18", VA = "0x1732D18")]
		internal static void UpdateLanguage()
		{
			// Reloads from the saved ES3 value, so a new choice must be saved before calling this.
			Initialize();
		}
	}
}
