/*
 * Awake caches the TMP_Text on the same object, OnEnable subscribes and refreshes, and OnDisable
 * unsubscribes. Refresh either treats the whole text as one key with m_arguments, or substitutes
 * every brace token. SetTextFast and SetTextComplex switch between these modes and refresh at
 * once.
 */
using Il2CppDummyDll;
using System;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Keeps a TextMeshPro label translated, refreshing it whenever the language changes. In
	/// complex text each token {KEY} or {KEY;arg;arg} is replaced by the translation of KEY with
	/// those arguments; the rest of the text stays as written.
	/// </summary>
	[Attribute(Name = "ExecutionOrderAttribute", RVA = "0x2554E0", Offset = "0x2554E0")]
	[Attribute(Name = "AddComponentMenu", RVA = "0x2554E0", Offset = "0x2554E0")]
	public class TranslateTMP : MonoBehaviour
	{
		[Token(Token = "0x4000014")]
		[FieldOffset(Offset = "0x0")]
		internal static readonly Regex s_regex;

		[Token(Token = "0x4000015")]
		[SerializeField]
		[TextArea]
		[FieldOffset(Offset = "0xC")]
		[Attribute(Name = "TextAreaAttribute", RVA = "0x2556E0", Offset = "0x2556E0")]
		private string m_text;

		[Token(Token = "0x4000016")]
		[SerializeField]
		[FieldOffset(Offset = "0x10")]
		[Attribute(Name = "TooltipAttribute", RVA = "0x255710", Offset = "0x255710")]
		internal bool m_isComplexText;

		[Token(Token = "0x4000017")]
		[FieldOffset(Offset = "0x14")]
		private TMP_Text m_textComponent;

		[Token(Token = "0x4000018")]
		[FieldOffset(Offset = "0x18")]
		private bool m_isDirty;

		/// <summary>
		/// This field is not serialized and is set only by SetTextFast. Text set in the inspector
		/// therefore has null arguments, and its translation is used unformatted.
		/// </summary>
		private string[] m_arguments;

		[Token(Token = "0x17000003")]
		public string Text
		{
			[Token(Token = "0x6000017")]
			[Address(RVA = "0x1733B10", Offset = "0x1733B10", VA = "0x1733B10")]
			get
			{
				return m_text;
			}
		}

		[Token(Token = "0x17000004")]
		public TMP_Text TextComponent
		{
			[Token(Token = "0x6000018")]
			[Address(RVA = "0x1733B18", Offset = "0x1733B18", VA = "0x1733B18")]
			get
			{
				return m_textComponent;
			}
		}

		[Token(Token = "0x6000019")]
		[Address(RVA = "0x1733B20", Offset = "0x1733B20", VA = "0x1733B20")]
		private void Awake()
		{
			m_textComponent = GetComponent<TMP_Text>();
		}

		[Token(Token = "0x600001A")]
		[Address(RVA = "0x1733B88", Offset = "0x1733B88", VA = "0x1733B88")]
		private void OnEnable()
		{
			// OnDisable removes this handler, so disabled labels skip language changes. The
			// Refresh below catches any change they missed while disabled.
			I18n.OnLanguageChanged += OnLangChanged;
			Refresh();
		}

		[Token(Token = "0x600001B")]
		[Address(RVA = "0x1733ED8", Offset = "0x1733ED8", VA = "0x1733ED8")]
		private void OnDisable()
		{
			I18n.OnLanguageChanged -= OnLangChanged;
		}

		[Token(Token = "0x600001C")]
		[Address(RVA = "0x1734094", Offset = "0x1734094", VA = "0x1734094")]
		private void OnLangChanged()
		{
			Refresh();
		}

		[Token(Token = "0x600001D")]
		[Address(RVA = "0x1733D4C", Offset = "0x1733D4C", VA = "0x1733D4C")]
		private void Refresh()
		{
			// In simple mode, the whole m_text is the key.
			TextComponent.text = m_isComplexText ? ParseComplexText() : ParseTextFast(m_text, m_arguments);
		}

		[Token(Token = "0x600001E")]
		[Address(RVA = "0x17340A0", Offset = "0x17340A0", VA = "0x17340A0")]
		private string ParseComplexText()
		{
			return s_regex.Replace(m_text, match =>
			{
				// "{SCORE;5;10}" gives the key SCORE with arguments ["5","10"]. A translation of
				// "{0}/{1}" then yields "5/10". Regex.Replace scans only the original text, so
				// braces in a translation are not substituted again.
				string[] parts = match.Groups[1].Value.Split(';');
				// For "{KEY}" the argument slice is empty, so the translation is used without
				// formatting. A missing key is written without its braces.
				return ParseTextFast(parts[0], parts[1..]);
			});
		}

		[Token(Token = "0x600001F")]
		[Address(RVA = "0x17341D4", Offset = "0x17341D4", VA = "0x17341D4")]
		private string ParseTextFast(string key, string[] arguments)
		{
			return I18n.GetString(key, arguments);
		}

		[Token(Token = "0x6000020")]
		[Address(RVA = "0x173453C", Offset = "0x173453C", VA = "0x173453C")]
		public void SetTextFast(string key, params object[] parameters)
		{
			m_isComplexText = false;
			m_text = key;
			// Each parameter is converted to text now, and null stays null, which string.Format
			// renders as empty.
			m_arguments = Array.ConvertAll(parameters, parameter => parameter?.ToString());
			Refresh();
		}

		[Token(Token = "0x6000021")]
		[Address(RVA = "0x17349E0", Offset = "0x17349E0", VA = "0x17349E0")]
		public void SetTextComplex(string text)
		{
			// Arguments from an earlier SetTextFast are kept but ignored in complex mode.
			m_isComplexText = true;
			m_text = text;
			Refresh();
		}

		[Token(Token = "0x6000023")]
		[Address(RVA = "0x1734AAC", Offset = "0x1734AAC", VA = "0x1734AAC")]
		static TranslateTMP()
		{
			s_regex = new Regex(@"\{([^{}]+)\}");
		}
	}
}
