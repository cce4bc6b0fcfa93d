/*
 * Pushes one field of a Theme onto a shader property of one of a Renderer's materials.
 * ThemeManager calls OnThemeUpdate, and the handler reads the field by name through ThemeProperty,
 * which caches the reflected field. The field's type then picks which Material setter runs, and a
 * null theme clears the property as a texture. Awake fills in the renderer and property id before
 * the first update that OnEnable triggers.
 */
using System;
using UnityEngine;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/Themes/Material Property Theme Handler")]
	public class MaterialPropertyThemeHandler : ThemeHandler
	{
		/// <summary>
		/// Falls back to a Renderer on the same GameObject when none is assigned. It also hashes
		/// the property name once so the id-based setters can be used; with a null name the id
		/// stays 0 and the name-based overloads run instead.
		/// </summary>
		private void Awake()
		{
			if (this.m_renderer == null)
			{
				this.m_renderer = base.GetComponent<Renderer>();
			}
			if (this.m_propertyName != null)
			{
				this.m_propertyId = Shader.PropertyToID(this.m_propertyName);
			}
		}

		internal override void OnThemeUpdate(Theme theme)
		{
			Material material = this.GetMaterial();
			if (material != null && this.m_propertyValue.FieldName != null && this.m_propertyValue.FieldName.Length != 0)
			{
				if (theme != null)
				{
					// The result is discarded; the call only fills CachedProperty from the theme's
					// public instance field, which the type switch needs. If no such field exists,
					// the method returns without touching the material.
					this.m_propertyValue.GetValue<object>(theme);
					if (this.m_propertyValue.CachedProperty == null)
					{
						return;
					}
					Type fieldType = this.m_propertyValue.CachedProperty.FieldType;
					bool invalidType = false;
					// The field's TypeCode picks the setter. A bool becomes a float, so true gives
					// 1f and false gives 0f, while int and float pass through unchanged. Color and
					// any Texture subclass have no TypeCode of their own, so they are checked
					// under Object.
					switch (Type.GetTypeCode(fieldType))
					{
					case TypeCode.Boolean:
					{
						if (this.m_propertyId == 0)
						{
							material.SetFloat(this.m_propertyName, this.m_propertyValue.GetValue<bool>(theme) ? 1f : 0f);
						}
						else
						{
							material.SetFloat(this.m_propertyId, this.m_propertyValue.GetValue<bool>(theme) ? 1f : 0f);
						}
						break;
					}
					case TypeCode.Int32:
					{
						if (this.m_propertyId == 0)
						{
							material.SetInt(this.m_propertyName, this.m_propertyValue.GetValue<int>(theme));
						}
						else
						{
							material.SetInt(this.m_propertyId, this.m_propertyValue.GetValue<int>(theme));
						}
						break;
					}
					case TypeCode.Single:
					{
						if (this.m_propertyId == 0)
						{
							material.SetFloat(this.m_propertyName, this.m_propertyValue.GetValue<float>(theme));
						}
						else
						{
							material.SetFloat(this.m_propertyId, this.m_propertyValue.GetValue<float>(theme));
						}
						break;
					}
					case TypeCode.Object:
					{
						if (fieldType == typeof(Color))
						{
							if (this.m_propertyId == 0)
							{
								material.SetColor(this.m_propertyName, this.m_propertyValue.GetValue<Color>(theme));
							}
							else
							{
								material.SetColor(this.m_propertyId, this.m_propertyValue.GetValue<Color>(theme));
							}
						}
						else if (typeof(Texture).IsAssignableFrom(fieldType))
						{
							Texture value = this.m_propertyValue.GetValue<Texture>(theme);
							if (this.m_propertyId == 0)
							{
								material.SetTexture(this.m_propertyName, value);
							}
							else
							{
								material.SetTexture(this.m_propertyId, value);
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
					// Other types, such as double or string, change nothing and are reported: as
					// an error in play mode and as an assertion in the editor.
					if (invalidType)
					{
						if (Application.isPlaying)
						{
							Debug.LogError("Invalid Material Property Field Type: " + fieldType.FullName);
						}
						else
						{
							Debug.LogAssertion("Invalid Material Property Field Type: " + fieldType.FullName);
						}
					}
				}
				else
				{
					// With no theme, the property is set to a null texture, whatever type the
					// field has.
					if (this.m_propertyId == 0)
					{
						material.SetTexture(this.m_propertyName, null);
					}
					else
					{
						material.SetTexture(this.m_propertyId, null);
					}
				}
			}
		}

		/// <summary>
		/// Index 0 reads Renderer.material. Other indexes use sharedMaterials in the editor, so
		/// edits land on the material assets, and materials in play mode. An index past the end of
		/// the array throws.
		/// </summary>
		private Material GetMaterial()
		{
			Material material;
			if (this.m_materialIndex == 0)
			{
				material = this.m_renderer.material;
			}
			else
			{
				if (!Application.isPlaying)
				{
					material = this.m_renderer.sharedMaterials[this.m_materialIndex];
				}
				else
				{
					material = this.m_renderer.materials[this.m_materialIndex];
				}
			}
			return material;
		}

		[SerializeField]
		private Renderer m_renderer;

		[SerializeField]
		private string m_propertyName;

		[SerializeField]
		private bool m_copyMaterial;

		[SerializeField]
		private int m_materialIndex;

		[SerializeField]
		private ThemeProperty m_propertyValue;

		private int m_propertyId;
	}
}
