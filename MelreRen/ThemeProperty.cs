/*
 * Serializable reference to a public instance field of a Theme, read by reflection and typed by
 * the caller.
 */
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
			// The field is looked up once, on the type of the first non-null theme seen, and then
			// reused. A value comes back only when T can hold the field's type: a float field read
			// as object returns the boxed float, while read as int it returns 0.
			if (this.CachedProperty == null && theme != null && this.FieldName != null && this.FieldName.Length != 0)
			{
				this.CachedProperty = theme.GetType().GetField(this.FieldName, BindingFlags.Instance | BindingFlags.Public);
				if (this.CachedProperty == null)
				{
					return default(T);
				}
			}
			T t;
			if (theme != null && this.FieldName != null && this.FieldName.Length != 0 && typeof(T).IsAssignableFrom(this.CachedProperty.FieldType))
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
