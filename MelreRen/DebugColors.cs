/*
 * Static read-only colours built once from 0–255 channel values; the debug manager tints a page's
 * button with DODGER_BLUE when that page supplies no colour of its own.
 */
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Fixed colours shared by debug pages for a consistent look.
	/// </summary>
	public class DebugColors
	{
		/// <summary>
		/// Dividing by 255f maps each channel to Color's 0–1 range, e.g. 144 becomes about 0.565;
		/// alpha defaults to 1.
		/// </summary>
		public static readonly Color DODGER_BLUE = new Color(30 / 255f, 144 / 255f, 255 / 255f);

		public static readonly Color PEAR = new Color(209 / 255f, 226 / 255f, 49 / 255f);

		public static readonly Color GREEN_PIGMENT = new Color(0 / 255f, 165 / 255f, 80 / 255f);

		public static readonly Color PURPLE_PLUM = new Color(156 / 255f, 81 / 255f, 182 / 255f);

		public static readonly Color PARADISE_PINK = new Color(230 / 255f, 62 / 255f, 98 / 255f);

		public static readonly Color RUBY_RED = new Color(155 / 255f, 17 / 255f, 30 / 255f);
	}
}
