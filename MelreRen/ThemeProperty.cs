using System;
using System.Reflection;
using UnityEngine;

namespace MelreRen
{
	[Serializable]
	public class ThemeProperty
	{
		public FieldInfo CachedProperty { get; private set; }

		public T GetValue<T>(Theme theme)
		{
			bool flag = this.CachedProperty == null && theme != null && this.FieldName != null && this.FieldName.Length != 0;
			if (flag)
			{
				this.CachedProperty = theme.GetType().GetField(this.FieldName, BindingFlags.Instance | BindingFlags.Public);
				bool flag2 = this.CachedProperty == null;
				if (flag2)
				{
					return default(T);
				}
			}
			// Default is returned for a null theme, an empty name, or a field type not assignable
			// to T, e.g. a Color field read as Texture.
			bool flag3 = theme != null && this.FieldName != null && this.FieldName.Length != 0 && typeof(T).IsAssignableFrom(this.CachedProperty.FieldType);
			T t;
			if (flag3)
			{
				t = (T)this.CachedProperty.GetValue(theme);
			}
			else
			{
				t = default(T);
			}
			return t;
		}

		public string FieldName;
	}
}
