/*
 * Applies the same per-field theming as the renderer handler, aimed at a UI Graphic's material.
 * Awake finds the Graphic and hashes the property name, and OnThemeUpdate reads the field through
 * ThemeProperty and picks a Material setter by its type. When copying is on in play mode,
 * GetMaterial hands out a private copy of the Graphic's material assigned to this Graphic alone.
 * OnDestroy frees that copy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
	[AddComponentMenu("MelreRen/Themes/UI Material Property Theme Handler")]
	public class UIMaterialPropertyThemeHandler : ThemeHandler
	{
		/// <summary>
		/// Uses a Graphic on the same GameObject when none is assigned. A null property name leaves
		/// the id at 0, which routes every setter through its name-based overload.
		/// </summary>
		private void Awake()
		{
			if (this.m_graphic == null)
			{
				this.m_graphic = base.GetComponent<Graphic>();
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
					// Called only to fill CachedProperty; without a matching public field, nothing
					// is set.
					this.m_propertyValue.GetValue<object>(theme);
					if (this.m_propertyValue.CachedProperty == null)
					{
						return;
					}
					Type fieldType = this.m_propertyValue.CachedProperty.FieldType;
					bool invalidType = false;
					// A bool is written as a float, 1f for true and 0f for false. Color and
					// Texture types fall under TypeCode.Object and are told apart there.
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
					// Unsupported types leave the material untouched and log an error in play mode
					// or an assertion in the editor.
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
					// A null theme resets the property as an empty texture, regardless of the
					// field type.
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

		private Material GetMaterial()
		{
			Material material;
			// In the editor, or with copying off, the material returned by the Graphic is edited
			// directly.
			if (!Application.isPlaying || !this.m_copyMaterial)
			{
				material = this.m_graphic.material;
			}
			else
			{
				// A new copy is made when none exists yet or when the Graphic's material was
				// replaced since, and the previous copy is destroyed. This keeps the edited copy
				// always assigned to this Graphic.
				if (this.m_materialCopy == null || this.m_graphic.material != this.m_materialCopy)
				{
					if (this.m_materialCopy != null)
					{
						Destroy(this.m_materialCopy);
					}
					Material material2 = new Material(this.m_graphic.material);
					// The prefix marks the copy so it can be told apart from its source material
					// when inspecting.
					material2.name = "Themed UIMaterialPropertyThemeHandler [" + material2.name + "]";
					this.m_materialCopy = material2;
					this.m_graphic.material = this.m_materialCopy;
				}
				material = this.m_materialCopy;
			}
			return material;
		}

		/// <summary>
		/// Releases the copy this component created; the Graphic's original material is not
		/// destroyed.
		/// </summary>
		private void OnDestroy()
		{
			if (this.m_materialCopy != null)
			{
				Destroy(this.m_materialCopy);
			}
		}

		[SerializeField]
		private Graphic m_graphic;

		[SerializeField]
		private string m_propertyName;

		[SerializeField]
		private bool m_copyMaterial;

		[SerializeField]
		private ThemeProperty m_propertyValue;

		private int m_propertyId;

		/// <summary>
		/// Copy created by GetMaterial in play mode, owned and destroyed by this component.
		/// </summary>
		private Material m_materialCopy;
	}
}
