/*
 * ScriptableObject asset, reached through Instance, that configures localization. I18n reads the
 * translation text asset, its field separator and the system-language mapping. The debug menu
 * reads LanguageDefinitions to compare character sets between languages. The other fields hold
 * further values for fonts and file handling.
 */
using Il2CppDummyDll;
using System;
using TMPro;
using UnityEngine;
namespace MelreRen
{
	public class I18nSettings : ScriptableObjectSingleton<I18nSettings>
	{
		[Token(Token = "0x4000007")]
		[SerializeField]
		[FieldOffset(Offset = "0xC")]
		[Attribute(Name = "HeaderAttribute", RVA = "0x255550", Offset = "0x255550")]
		internal TextAsset TranslationFile;

		[Token(Token = "0x4000008")]
		[SerializeField]
		[FieldOffset(Offset = "0x10")]
		internal char TranslationFileSeparator;

		[Token(Token = "0x4000009")]
		[SerializeField]
		[FieldOffset(Offset = "0x14")]
		internal SerializableDictionary<SystemLanguage, string> SystemLanguageToKey;

		[Token(Token = "0x400000A")]
		[SerializeField]
		[FieldOffset(Offset = "0x18")]
		internal SerializableDictionary<string, LanguageDefinition> LanguageDefinitions;

		[Token(Token = "0x400000B")]
		[SerializeField]
		[FieldOffset(Offset = "0x1C")]
		[Attribute(Name = "HeaderAttribute", RVA = "0x2555C8", Offset = "0x2555C8")]
		internal string AdditionalCharactersToInclude;

		[Token(Token = "0x400000C")]
		[SerializeField]
		[FieldOffset(Offset = "0x20")]
		internal SerializableDictionary<string, string> CharsetAdditionalCharacters;

		[Token(Token = "0x400000D")]
		[SerializeField]
		[FieldOffset(Offset = "0x24")]
		internal int GlobalPointSize;

		[Token(Token = "0x400000E")]
		[SerializeField]
		[FieldOffset(Offset = "0x28")]
		internal int GlobalPadding;

		[Token(Token = "0x400000F")]
		[SerializeField]
		[FieldOffset(Offset = "0x2C")]
		[Attribute(Name = "HeaderAttribute", RVA = "0x255640", Offset = "0x255640")]
		internal char TranslationFileMergeSeparator;

		[Token(Token = "0x4000010")]
		[SerializeField]
		[FieldOffset(Offset = "0x2E")]
		[Attribute(Name = "HeaderAttribute", RVA = "0x255688", Offset = "0x255688")]
		internal char TranslationFileExportSeparator;

		[Token(Token = "0x4000011")]
		[SerializeField]
		[FieldOffset(Offset = "0x30")]
		internal string[] ExportColumn;
	}
}
