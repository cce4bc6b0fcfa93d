using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Runs before every other script, so debug tags and menus exist before any other component
	/// reads them.
	/// </summary>
	[ExecutionOrder(int.MinValue)]
	[AddComponentMenu("")]
	public class DebugManager : MonoBehaviour, IOnGUIHandler
	{
		/// <summary>
		/// Creates the manager automatically at startup; it is never placed in a scene by hand.
		/// </summary>
		[RuntimeInitializeOnLoadMethod]
		private static void RunOnStart()
		{
		}

		public Dictionary<string, object> DebugManagerTag
		{
			get;
			private set;
		}

		private void Awake()
		{
		}

		private void Start()
		{
		}

		private void Update()
		{
		}

		public bool ShouldShow()
		{
			return default(bool);
		}

		public void OnGUINoAlloc()
		{
		}

		public void OpenDebugManager()
		{
		}

		public void CloseDebugManager()
		{
		}

		private void InitDebugMenus()
		{
		}

		/// <summary>
		/// Returns defaultValue when debugTag has no stored entry.
		/// </summary>
		public object GetTagOrDefault(string debugTag, object defaultValue)
		{
			return null;
		}

		/// <summary>
		/// Bounds on the scale factor applied to the overlay's size.
		/// </summary>
		private const float MIN_SIZE_FACTOR = 0.9f;

		private const float MAX_SIZE_FACTOR = 1.7f;

		/// <summary>
		/// Menus grouped under each category name; SortedDictionary keeps categories in
		/// alphabetical order.
		/// </summary>
		private SortedDictionary<string, List<global::IDebugMenu>> s_debugMenus;

		private DebugManagerSaveData m_debugManagerSaveData;

		private bool m_debugMenusLoaded;

		private bool m_debugManagerOpen;

		private string m_currentCategory;

		private global::IDebugMenu m_currentDebugMenu;

		private bool m_resetCurrentUI;

		private bool m_resetCurrentCategory;

		private int m_openStep;

		private Rect m_lastDebugGUIRect;

		/// <summary>
		/// Canvas and background placed under the overlay so clicks do not reach the game UI behind
		/// it.
		/// </summary>
		private Canvas m_antiClickCanvas;

		private RectTransform m_antiClickBackground;

		private int m_zoomButtonIndex;

		internal Action OnDebugManagerInitialized;

		/// <summary>
		/// Screen corners used for touch input.
		/// </summary>
		private static readonly Vector2Int[] s_touchCorners;

		private bool m_locked;

		private string m_password;

		private GUIStyle m_titleStyle;
	}
}
