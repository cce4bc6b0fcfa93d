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

		/// <summary>
		/// Resolves the colour against the original; Value then holds it.
		/// </summary>
		public void Prepare(Color originalValue)
		{
			this.Value = this.GetValue(originalValue);
		}

		public Color Color;

		public ColorRelative.ColorBlend BlendMode;

		/// <summary>
		/// On the start colour: blend with the target's live colour instead of the saved one.
		/// </summary>
		public bool UseCurrent;

		public Color Value { get; private set; }

		internal enum ColorBlend
		{
			REPLACE,
			ADD,
			MULTIPLY
		}
	}
}
