/*
 * Resolves a configured vector against an original value, where a zero vector means keep the
 * original and a non-relative vector replaces it.
 */
using System;
using UnityEngine;

namespace MelreRen
{
	[Serializable]
	internal struct Vector3Relative
	{
		public Vector3 GetValueScaled(Vector3 originalValue)
		{
			if (this.Vector3 == Vector3.zero)
			{
				return originalValue;
			}
			if (!this.Relative)
			{
				return this.Vector3;
			}
			// Relative scaling is per component, e.g. (2,4,1) with (0.5,1,2) gives (1,4,2).
			Vector3 result = default(Vector3);
			result.x = originalValue.x * this.Vector3.x;
			result.y = originalValue.y * this.Vector3.y;
			result.z = originalValue.z * this.Vector3.z;
			return result;
		}

		public Vector3 GetValueAdded(Vector3 originalValue)
		{
			if (this.Vector3 == Vector3.zero)
			{
				return originalValue;
			}
			if (!this.Relative)
			{
				return this.Vector3;
			}
			// A relative offset adds, e.g. (1,0,0) on (2,4,1) gives (3,4,1).
			return originalValue + this.Vector3;
		}

		/// <summary>
		/// Resolves the endpoint against the original value; Value then holds it.
		/// </summary>
		public void Prepare(Vector3 originalValue)
		{
			this.Value = this.GetValueAdded(originalValue);
		}

		public Vector3 Vector3;

		public bool Relative;

		public Vector3 Value { get; private set; }
	}
}
