using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Fixed colours shared by debug pages for a consistent look.
	/// </summary>
	public class DebugColors
	{
		public static readonly Color DODGER_BLUE;

		public static readonly Color PEAR;

		public static readonly Color GREEN_PIGMENT;

		public static readonly Color PURPLE_PLUM;

		public static readonly Color PARADISE_PINK;

		public static readonly Color RUBY_RED;
	}
}
