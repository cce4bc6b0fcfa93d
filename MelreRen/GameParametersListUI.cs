/*
 * Draws an immediate-mode GUI list of game parameters with a case-insensitive name filter and
 * buttons to import from a sheet or export CSV. DrawUI takes a fresh snapshot of the manager's
 * cached parameters on every call and passes each visible one to DrawParameter. DrawSingle then
 * picks a drawer by the value's runtime type from a table built in the static constructor, and the
 * vector-int and array drawers call back into DrawSingle for each element. Static fields carry
 * state between layout passes: scroll position, search text, the selected grid row, and which
 * colour picker is open. Every Begin layout call is paired with an End call, so each early exit
 * closes the scroll view first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ImColorPicker;

namespace MelreRen
{
	public static class GameParametersListUI
	{
		/// <summary>
		/// Rebuilt on each DrawUI call, so parameters added to the manager show up on the next
		/// pass.
		/// </summary>
		private static IGameParameter[] s_allParameters;
		/// <summary>
		/// When true the description becomes an editable text field; otherwise a non-empty
		/// description is shown as a grey italic label.
		/// </summary>
		private static bool s_isEditorUI;
		private static Vector2 s_scrollPosition;
		/// <summary>
		/// Starts empty, so the Contains filter matches every name until the user types.
		/// </summary>
		private static string s_searchString = string.Empty;
		private static IGameParameter s_openParameters;
		private static Rect s_lastRect;
		private static bool s_changed;
		private static bool s_currentHasOverride;
		/// <summary>
		/// Selection grid row; in play mode it also picks which entry of s_allParameters is drawn.
		/// </summary>
		private static int s_index;

		private static GUIStyle backgroundStyle;
		/// <summary>
		/// Keyed by exact runtime type, except that every array shares the typeof(Array) key chosen
		/// in DrawSingle; each delegate takes a label, the current value and layout options, and
		/// returns the possibly edited value.
		/// </summary>
		private static Dictionary<Type, Func<GUIContent, object, GUILayoutOption[], object>> s_drawMethods;
		/// <summary>
		/// Only one picker exists at a time; s_openedColorPickerName holds the label text of the
		/// colour it belongs to.
		/// </summary>
		private static IMColorPicker s_colorPicker;
		private static string s_openedColorPickerName;

		/// <summary>
		/// Runs once before the first member access, so the drawer table is ready for any draw
		/// call.
		/// </summary>
		static GameParametersListUI()
		{
			s_drawMethods = new Dictionary<Type, Func<GUIContent, object, GUILayoutOption[], object>>
			{
				{ typeof(bool), DrawBool },
				{ typeof(int), DrawInt },
				{ typeof(float), DrawFloat },
				{ typeof(string), DrawString },
				{ typeof(Color), DrawColor },
				{ typeof(Vector3), DrawVector3 },
				{ typeof(Vector2), DrawVector2 },
				{ typeof(Vector3Int), DrawVector3Int },
				{ typeof(Vector2Int), DrawVector2Int },
				{ typeof(Array), DrawArray },
			};
		}

		public static void DrawUI(bool isEditorUI, Action exportCSVAction)
		{
			s_isEditorUI = isEditorUI;
			s_allParameters = GameParametersManager.m_cachedParameters.Values.ToArray();
			// Any override switches the watched data location to the user settings directory.
			s_currentHasOverride = GameParametersManager.GetOverrideCount() > 0;

			DebugManager.AddWatchBool("Data Overridden", s_currentHasOverride);
			if (GUI.skin.customStyles[0] != null)
			{
				DebugManager.AddWatchValue("Data Location", s_currentHasOverride ? UserSettings.Directory : AssetDatabase.AssetDatabasePathParameterSheets);
			}

			GUILayout.Space(5);

			// Both sides are upper-cased later, so "speed" matches "PlayerSpeed".
			s_searchString = GUILayout.TextArea(s_searchString, GUILayout.Height(23));

			GUILayout.Space(5);

			s_scrollPosition = GUILayout.BeginScrollView(s_scrollPosition, GUIStyle.none, GUI.skin.verticalScrollbar,
				GUILayout.ExpandHeight(true));

			int i;
			// In play mode the grid lists the sub-value names of the "Settings" entry on the "Game
			// Parameters" debug panel; if any link in that chain is missing, drawing stops early.
			if (Application.isPlaying)
			{
				var debugManager = DebugManager.Instance;
				if (debugManager == null)
				{
					// Closing the scroll view before returning keeps Begin/End calls balanced for
					// this layout pass.
					GUILayout.EndScrollView();
					return;
				}
				var debugPanel = debugManager.GetPanel("Game Parameters", false);
				if (debugPanel == null)
				{
					GUILayout.EndScrollView();
					return;
				}
				i = debugPanel.GetValueIndex("Settings");
				if (i < 0)
				{
					GUILayout.EndScrollView();
					return;
				}
				var settingsDebugValue = debugPanel.DebugValues[i];
				if (settingsDebugValue == null)
				{
					GUILayout.EndScrollView();
					return;
				}
				// One column stacks the names vertically; the call returns the clicked row or the
				// previous index.
				s_index = GUILayout.SelectionGrid(s_index, settingsDebugValue.SubValues.Select(j => j.Name).ToArray(), 1);
			}

			for (i = 0; i < s_allParameters.Length; i++)
			{
				if (s_allParameters[i].Hidden)
					continue;
				// In play mode only the parameter whose position equals s_index passes; for
				// example, s_index 2 draws just the third snapshot entry, and only if it is not
				// hidden and matches the search.
				if (Application.isPlaying && i != s_index)
					continue;
				if (!s_allParameters[i].Name.ToUpper().Contains(s_searchString.ToUpper()))
					continue;
				DrawParameter(s_allParameters[i].Name, s_allParameters[i]);
			}

			GUILayout.EndScrollView();

			if (GUILayout.Button("Import CSV from Sheet"))
			{
				// TryImport reports success as a bool, which picks the log message.
				var importStatus = GameParameterCSVImporter.TryImport();
				Debug.Log(importStatus ? "Import complete." : "Import failed!");
			}

			if (GUILayout.Button("Export CSV"))
			{
				// Export is left to the caller; the completion message is logged once the delegate
				// returns.
				exportCSVAction();
				Debug.Log("CSV Export complete.");
			}

		}

		private static void DrawParameter(string name, IGameParameter parameter)
		{
			GUILayout.Space(5);
			// Null becomes empty so the Length check and the Equals comparison below work.
			var description = parameter.GetDescription() ?? string.Empty;

			GUILayout.BeginVertical(GUILayout.ExpandWidth(true));
			GUILayout.BeginHorizontal();
			// The fixed 260-pixel value column keeps rows aligned.
			DrawSingle(new GUIContent(name, description), parameter.GetDefaultValue(),
				new[] { GUILayout.Width(260), GUILayout.MinWidth(260) });
			if (s_isEditorUI)
			{
				var newDescription = GUILayout.TextField(description);
				// SetDescription runs only when the text really changes, and s_changed records the
				// edit.
				if (!string.Equals(newDescription, description))
				{
					parameter.SetDescription(newDescription);
					s_changed = true;
				}
			}
			else if (description.Length > 0)
				GUILayout.Label(description, new GUIStyle(GUI.skin.label)
				{
					fontStyle = FontStyle.Italic,
					normal =
					{
						textColor = Color.gray,
					},
					fontSize = 0,
				});

			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
		}

		private static object DrawSingle(GUIContent name, object parameter, GUILayoutOption[] options) //DrawParameter Helper
		{
			// A null value falls back to the string drawer.
			var parameterType = typeof(string);
			if (parameter != null)
				parameterType = parameter is Array ? typeof(Array) : parameter.GetType();

			if (s_drawMethods.ContainsKey(parameterType))
			{
				return s_drawMethods[parameterType](name, parameter, options);
			}

			// Any type missing from s_drawMethods throws here and breaks the whole layout pass.
			throw new ArgumentException("No Draw Method for Parameter Type!");
		}

		private static object DrawBool(GUIContent name, object parameter, GUILayoutOption[] options) //DrawSingle Helper
		{
			return GUILayout.Toggle((bool)parameter, name);
		}
		private static object DrawInt(GUIContent name, object parameter, GUILayoutOption[] options) //DrawSingle Helper
		{
			// If the text does not parse, such as an empty field or "abc", the old boxed value is
			// returned unchanged; formatting and parsing both use the current culture.
			return int.TryParse(GUILayout.TextField(((int)parameter).ToString(), options), out var result) ? result : parameter;
		}
		private static object DrawFloat(GUIContent name, object parameter, GUILayoutOption[] options) //DrawSingle Helper
		{
			return float.TryParse(GUILayout.TextField(((float)parameter).ToString(), options), out var result) ? result : parameter;
		}
		private static object DrawString(GUIContent name, object parameter, GUILayoutOption[] options) //DrawSingle Helper
		{
			return GUILayout.TextField((string)parameter, options);
		}
		private static object DrawColor(GUIContent name, object parameter, GUILayoutOption[] options)//DrawSingle Helper
		{
			// A null value shows as white.
			Color color = parameter == null ? Color.white : (Color)parameter;

			GUILayout.BeginHorizontal();
			GUILayout.Label(name);
			// The empty button is tinted with the colour as a swatch, and the tint is restored
			// afterwards so later controls are not tinted.
			var previousColor = GUI.backgroundColor;
			GUI.backgroundColor = color;
			if (GUILayout.Button(string.Empty, options))
			{
				// Clicking the swatch toggles: the same label closes the picker, and a different
				// label replaces it with a new picker seeded with this colour.
				if (s_openedColorPickerName == name.text)
				{
					s_openedColorPickerName = null;
					s_colorPicker = null;
				}
				else
				{
					s_openedColorPickerName = name.text;
					s_colorPicker = new IMColorPicker(color);
				}
			}
			GUI.backgroundColor = previousColor;
			GUILayout.EndHorizontal();

			// The picker's colour is returned only while it is open for this label; otherwise the
			// input colour comes back unchanged.
			if (s_colorPicker != null && s_openedColorPickerName == name.text)
			{
				s_colorPicker.DrawWindow();
				color = s_colorPicker.color;
			}

			return color;
		}

		private static object DrawVector3(GUIContent name, object parameter, GUILayoutOption[] options)//DrawSingle Helper
		{
			var vector = parameter == null ? Vector3.zero : (Vector3)parameter;
			GUILayout.Label(name);
			GUILayout.BeginHorizontal();
			// Each component is parsed separately, so the inputs "1.5", "x", "2" give (1.5, old y,
			// 2).
			var result = new Vector3(
				float.TryParse(GUILayout.TextField(vector.x.ToString(), options), out var x) ? x : vector.x,
				float.TryParse(GUILayout.TextField(vector.y.ToString(), options), out var y) ? y : vector.y,
				float.TryParse(GUILayout.TextField(vector.z.ToString(), options), out var z) ? z : vector.z
			);
			GUILayout.EndHorizontal();
			return result;
		}
		private static object DrawVector2(GUIContent name, object parameter, GUILayoutOption[] options)//DrawSingle Helper
		{
			var vector = parameter == null ? Vector2.zero : (Vector2)parameter;
			GUILayout.Label(name);
			GUILayout.BeginHorizontal();
			var result = new Vector2(
				float.TryParse(GUILayout.TextField(vector.x.ToString(), options), out var x) ? x : vector.x,
				float.TryParse(GUILayout.TextField(vector.y.ToString(), options), out var y) ? y : vector.y
			);
			GUILayout.EndHorizontal();
			return result;
		}

		private static object DrawVector3Int(GUIContent name, object parameter, GUILayoutOption[] options) //DrawSingle Helper
		{
			var vector = parameter == null ? Vector3Int.zero : (Vector3Int)parameter;
			GUILayout.Label(name);
			GUILayout.BeginHorizontal();
			// Each component goes through DrawSingle as a boxed int and reaches DrawInt, which
			// ignores the "X" label, so only text fields appear; the as int? ?? fallback keeps the
			// old component if the result is not an int.
			var result = new Vector3Int(
				DrawSingle(new GUIContent("X"), vector.x, options) as int? ?? vector.x,
				DrawSingle(new GUIContent("Y"), vector.y, options) as int? ?? vector.y,
				DrawSingle(new GUIContent("Z"), vector.z, options) as int? ?? vector.z
			);
			GUILayout.EndHorizontal();
			return result;
		}
		private static object DrawVector2Int(GUIContent name, object parameter, GUILayoutOption[] options) //DrawSingle Helper
		{
			var vector = parameter == null ? Vector2Int.zero : (Vector2Int)parameter;
			GUILayout.Label(name);
			GUILayout.BeginHorizontal();
			// Same scheme as the three-component version, with two fields.
			var result = new Vector2Int(
				DrawSingle(new GUIContent("X"), vector.x, options) as int? ?? vector.x,
				DrawSingle(new GUIContent("Y"), vector.y, options) as int? ?? vector.y
			);
			GUILayout.EndHorizontal();
			return result;
		}

		private static object DrawArray(GUIContent name, object parameter, GUILayoutOption[] options) //DrawSingle Helper
		{
			var array = (Array)parameter;
			GUILayout.Label(name);
			// The element type comes from the runtime array type, so the copy below matches it.
			var arrayType = parameter.GetType().GetElementType();
			// The source array is left untouched; a new array of the same length receives each
			// element as edited, labelled by its index, and nested arrays recurse.
			var result = Array.CreateInstance(arrayType, array.Length);
			for (var i = 0; i < array.Length; i++)
			{
				result.SetValue(DrawSingle(new GUIContent(i.ToString()), array.GetValue(i), options), i);
			}

			return result;
		}
	}
}
