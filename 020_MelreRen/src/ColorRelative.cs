using System;
using UnityEngine;

namespace MelreRen
{
	[Serializable]
	internal struct ColorRelative
	{
		/// <summary>
		/// A clear colour means no change, so the original is kept in every blend mode.
		/// </summary>
		public Color GetValue(Color originalValue)
		{
			if (this.Color == Color.clear)
			{
				return originalValue;
			}
			if (this.BlendMode == ColorRelative.ColorBlend.ADD)
			{
				return originalValue + this.Color;
			}
			if (this.BlendMode == ColorRelative.ColorBlend.MULTIPLY)
			{
				return originalValue * this.Color;
			}
			// REPLACE and any unknown mode return the set colour as is.
			return this.Color;
		}

		public Color Color;

		public ColorRelative.ColorBlend BlendMode;

		internal enum ColorBlend
		{
			REPLACE,
			ADD,
			MULTIPLY
		}
	}
}
