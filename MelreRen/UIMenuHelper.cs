using UnityEngine;

namespace MelreRen
{
	public static class UIMenuHelper
	{
		/// <summary>
		/// An animation target may be a GameObject or any of its components; both resolve to the
		/// RectTransform of their object, or null on a plain Transform.
		/// </summary>
		public static RectTransform GetRectTransform(Object target)
		{
			if (target is GameObject gameObject)
			{
				return gameObject.transform as RectTransform;
			}
			return target is Component component ? component.transform as RectTransform : null;
		}
	}
}
