/*
 * Writes one Theme field to a global shader property, so every shader that reads that property
 * sees the value rather than one material. OnThemeUpdate reads the field through ThemeProperty and
 * picks the Shader.SetGlobal call by the field's type, and a null theme sets the global to a null
 * texture. Because the value is global, any other handler writing the same property name
 * overwrites it, and the last update wins.
 */
using System;
using UnityEngine;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/Themes/Uniform Property Theme Handler")]
	public class UniformPropertyThemeHandler : ThemeHandler
	{
		/// <summary>
		/// Hashes the name once; with a null name the id stays 0 and the name-based global setters
		/// are used.
		/// </summary>
		private void Awake()
		{
			if (this.m_propertyName != null)
			{
				this.m_propertyId = Shader.PropertyToID(this.m_propertyName);
			}
		}

		internal override void OnThemeUpdate(Theme theme)
		{
			if (this.m_propertyValue.FieldName != null && this.m_propertyValue.FieldName.Length != 0)
			{
				if (theme != null)
				{
					// Only primes CachedProperty; a theme without a matching public field leaves
					// the global unchanged.
					this.m_propertyValue.GetValue<object>(theme);
					if (this.m_propertyValue.CachedProperty == null)
					{
						return;
					}
					Type fieldType = this.m_propertyValue.CachedProperty.FieldType;
					bool invalidType = false;
					// Supported types are bool (written as 1f or 0f), int, float, Color and any
					// Texture subclass; anything else is logged below.
					switch (Type.GetTypeCode(fieldType))
					{
					case TypeCode.Boolean:
					{
						if (this.m_propertyId == 0)
						{
							Shader.SetGlobalFloat(this.m_propertyName, this.m_propertyValue.GetValue<bool>(theme) ? 1f : 0f);
						}
						else
						{
							Shader.SetGlobalFloat(this.m_propertyId, this.m_propertyValue.GetValue<bool>(theme) ? 1f : 0f);
						}
						break;
					}
					case TypeCode.Int32:
					{
						if (this.m_propertyId == 0)
						{
							Shader.SetGlobalInt(this.m_propertyName, this.m_propertyValue.GetValue<int>(theme));
						}
						else
						{
							Shader.SetGlobalInt(this.m_propertyId, this.m_propertyValue.GetValue<int>(theme));
						}
						break;
					}
					case TypeCode.Single:
					{
						if (this.m_propertyId == 0)
						{
							Shader.SetGlobalFloat(this.m_propertyName, this.m_propertyValue.GetValue<float>(theme));
						}
						else
						{
							Shader.SetGlobalFloat(this.m_propertyId, this.m_propertyValue.GetValue<float>(theme));
						}
						break;
					}
					case TypeCode.Object:
					{
						if (fieldType == typeof(Color))
						{
							if (this.m_propertyId == 0)
							{
								Shader.SetGlobalColor(this.m_propertyName, this.m_propertyValue.GetValue<Color>(theme));
							}
							else
							{
								Shader.SetGlobalColor(this.m_propertyId, this.m_propertyValue.GetValue<Color>(theme));
							}
						}
						else if (typeof(Texture).IsAssignableFrom(fieldType))
						{
							Texture value = this.m_propertyValue.GetValue<Texture>(theme);
							if (this.m_propertyId == 0)
							{
								Shader.SetGlobalTexture(this.m_propertyName, value);
							}
							else
							{
								Shader.SetGlobalTexture(this.m_propertyId, value);
							}
						}
						else
						{
							invalidType = true;
						}
						break;
					}
					default:
						invalidType = true;
						break;
					}
					if (invalidType)
					{
						if (Application.isPlaying)
						{
							Debug.LogError("Invalid Uniform Property Field Type: " + fieldType.FullName);
						}
						else
						{
							Debug.LogAssertion("Invalid Uniform Property Field Type: " + fieldType.FullName);
						}
					}
				}
				else
				{
					// Clearing uses the texture setter, whatever the field type.
					if (this.m_propertyId == 0)
					{
						Shader.SetGlobalTexture(this.m_propertyName, null);
					}
					else
					{
						Shader.SetGlobalTexture(this.m_propertyId, null);
					}
				}
			}
		}

		[SerializeField]
		private string m_propertyName;

		/// <summary>
		/// Field of the theme to publish; an empty or null FieldName makes every update do nothing.
		/// </summary>
		[SerializeField]
		private ThemeProperty m_propertyValue;

		private int m_propertyId;
	}
}
