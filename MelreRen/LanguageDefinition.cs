/*
 * Per-language entry in I18nSettings.LanguageDefinitions, whose CharSetName the debug menu
 * compares to decide whether a restart is needed.
 */
using Il2CppDummyDll;
using System;
using TMPro;

namespace MelreRen
{
	[Serializable]
	internal class LanguageDefinition
	{
		[Token(Token = "0x4000012")]
		[FieldOffset(Offset = "0x8")]
		public TMP_FontAsset[] FontAssetsToUpdate;

		[Token(Token = "0x4000013")]
		[FieldOffset(Offset = "0xC")]
		public string CharSetName;
	}
}
