using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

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
		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		private static void RunOnStart()
		{
			var gameObject = new GameObject(nameof(DebugManager));
			DontDestroyOnLoad(gameObject);
			gameObject.AddComponent<DebugManager>();
		}

		public static DebugManager Instance { get; private set; }

		public Dictionary<string, object> DebugManagerTag
		{
			get;
			private set;
		}

		private void Awake()
		{
			Instance = this;
			m_debugManagerSaveData = DebugManagerSaveData.Load();
			DebugManagerTag = m_debugManagerSaveData.DebugManagerTag;
			m_antiClickCanvas = new GameObject("DebugManagerAntiClick").AddComponent<Canvas>();
			m_antiClickCanvas.transform.SetParent(transform);
			m_antiClickCanvas.sortingOrder = short.MaxValue;
			m_antiClickCanvas.gameObject.AddComponent<GraphicRaycaster>();
			m_antiClickBackground = new GameObject("Background").AddComponent<Image>().GetComponent<RectTransform>();
			m_antiClickBackground.SetParent(m_antiClickCanvas.transform, false);
			m_antiClickBackground.anchorMin = Vector2.zero;
			m_antiClickBackground.anchorMax = Vector2.one;
			m_antiClickBackground.sizeDelta = Vector2.zero;
			m_antiClickCanvas.enabled = false;
			OnGUIManager.Instance.RegisterOnGUIHandler(this);
		}

		/// <summary>
		/// The password is read once the scene's settings are loaded.
		/// </summary>
		private void Start()
		{
			m_locked = !string.IsNullOrEmpty(DebugManagerSettings.Instance.DebugManagerPassword);
			OnDebugManagerInitialized?.Invoke();
		}

		/// <summary>
		/// A click in the next corner of s_touchCorners advances the opening sequence; a click
		/// anywhere else starts it over.
		/// </summary>
		private void Update()
		{
			if (!m_debugManagerOpen && Input.GetMouseButtonDown(0))
			{
				var corner = s_touchCorners[m_openStep];
				var cornerSize = Mathf.Min(Screen.width, Screen.height) * CORNER_SIZE;
				var position = Input.mousePosition;
				var inCorner = Mathf.Abs(position.x - corner.x * Screen.width) < cornerSize && Mathf.Abs(position.y - corner.y * Screen.height) < cornerSize;
				m_openStep = inCorner ? m_openStep + 1 : 0;
				if (m_openStep == s_touchCorners.Length)
				{
					m_openStep = 0;
					OpenDebugManager();
				}
			}

			// Resets wait for Update so one IMGUI frame never draws two different sets of controls.
			if (m_resetCurrentUI)
			{
				m_resetCurrentUI = false;
				m_currentDebugMenu = null;
			}
			if (m_resetCurrentCategory)
			{
				m_resetCurrentCategory = false;
				m_currentCategory = null;
			}
		}

		public bool ShouldShow()
		{
			return m_debugManagerOpen;
		}

		/// <summary>
		/// Draws the title bar (zoom, close), then the password field while locked, else the
		/// category tabs and the pages of the chosen category, or the open page; watches come last.
		/// </summary>
		public void OnGUINoAlloc()
		{
			m_titleStyle ??= new GUIStyle(GUI.skin.label) { fontSize = 24, fontStyle = FontStyle.Bold, normal = { textColor = Color.white } };
			var factor = GetSizeFactor();
			var previousMatrix = GUI.matrix;
			GUI.matrix = Matrix4x4.Scale(new Vector3(factor, factor, 1));

			GUILayout.BeginVertical(MelreRenGlobals.DebugBoxStyle, GUILayout.Width(Screen.width / factor));
			GUILayout.BeginHorizontal();
			GUILayout.Label("Debug Manager", m_titleStyle);
			m_zoomButtonIndex = GUILayout.SelectionGrid(m_zoomButtonIndex, s_zoomLabels, s_zoomLabels.Length);
			if (GUILayout.Button("Close", MelreRenGlobals.DebugButtonStyle))
				CloseDebugManager();
			GUILayout.EndHorizontal();

			if (m_locked)
			{
				m_password = GUILayout.PasswordField(m_password ?? string.Empty, '*');
				m_locked = m_password != DebugManagerSettings.Instance.DebugManagerPassword;
			}
			else if (m_currentDebugMenu != null)
			{
				GUILayout.BeginHorizontal();
				if (GUILayout.Button("Back", MelreRenGlobals.DebugButtonStyle))
					m_resetCurrentUI = true;
				GUILayout.Label(m_currentDebugMenu.GetUIName(), m_titleStyle);
				GUILayout.EndHorizontal();
				m_currentDebugMenu.OnDebugGUI();
			}
			else
			{
				var currentCategory = m_currentCategory ?? m_debugMenus.Keys.FirstOrDefault();
				GUILayout.BeginHorizontal();
				foreach (var category in m_debugMenus.Keys)
					if (GUILayout.Toggle(category == currentCategory, category, MelreRenGlobals.DebugButtonStyle))
						currentCategory = m_currentCategory = category;
				GUILayout.EndHorizontal();

				var previousColor = GUI.backgroundColor;
				if (currentCategory != null)
					foreach (var debugMenu in m_debugMenus[currentCategory].Where(menu => menu.IsMenuUsable()))
					{
						GUI.backgroundColor = debugMenu is IDebugMenuColored colored ? colored.GetPrimaryColor() : DebugColors.DODGER_BLUE;
						if (GUILayout.Button(debugMenu.GetUIName(), MelreRenGlobals.DebugButtonStyle))
							m_currentDebugMenu = debugMenu;
					}
				GUI.backgroundColor = previousColor;
			}

			foreach (var watch in m_watches)
				GUILayout.Label(watch.Key + ": " + watch.Value, MelreRenGlobals.DebugKeyStyle);
			GUILayout.EndVertical();
			GUI.matrix = previousMatrix;
		}

		public void OpenDebugManager()
		{
			if (!m_debugMenusLoaded)
				InitDebugMenus();
			m_debugManagerOpen = true;
			m_antiClickCanvas.enabled = true;
			OnGUIManager.NotifyChange();
		}

		/// <summary>
		/// Closing starts the next opening from the category list.
		/// </summary>
		public void CloseDebugManager()
		{
			m_debugManagerOpen = false;
			m_resetCurrentUI = m_resetCurrentCategory = true;
			m_antiClickCanvas.enabled = false;
			OnGUIManager.NotifyChange();
		}

		/// <summary>
		/// Every IDebugMenu class of this assembly, once each, under each of its categories; a page
		/// without one goes under "Misc".
		/// </summary>
		private void InitDebugMenus()
		{
			m_debugMenus = new SortedDictionary<string, List<global::IDebugMenu>>();
			foreach (var type in typeof(global::IDebugMenu).Assembly.GetTypes())
			{
				if (!typeof(global::IDebugMenu).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
					continue;
				var debugMenu = (global::IDebugMenu)Activator.CreateInstance(type, true);
				var categories = debugMenu.GetUICategories();
				foreach (var category in categories == null || categories.Length == 0 ? new[] { "Misc" } : categories)
				{
					if (!m_debugMenus.TryGetValue(category, out var debugMenus))
						m_debugMenus[category] = debugMenus = new List<global::IDebugMenu>();
					debugMenus.Add(debugMenu);
				}
			}
			m_debugMenusLoaded = true;
		}

		private float GetSizeFactor()
		{
			return Mathf.Lerp(MIN_SIZE_FACTOR, MAX_SIZE_FACTOR, m_zoomButtonIndex / (s_zoomLabels.Length - 1f));
		}

		/// <summary>
		/// Named groups of debug values that pages fill and read.
		/// </summary>
		public Panel GetPanel(string name, bool create)
		{
			var panel = m_panels.Find(p => p.Name == name);
			if (panel == null && create)
				m_panels.Add(panel = new Panel(name));
			return panel;
		}

		public static void AddWatchBool(string name, bool value)
		{
			AddWatchValue(name, value);
		}

		/// <summary>
		/// Shown at the bottom of the overlay with its latest value.
		/// </summary>
		public static void AddWatchValue(string name, object value)
		{
			if (Instance != null)
				Instance.m_watches[name] = value?.ToString();
		}

		public class Panel
		{
			public readonly string Name;

			public readonly List<DebugValue> DebugValues = new List<DebugValue>();

			public Panel(string name)
			{
				Name = name;
			}

			public int GetValueIndex(string name)
			{
				return DebugValues.FindIndex(value => value.Name == name);
			}
		}

		public class DebugValue
		{
			public readonly string Name;

			public readonly List<DebugValue> SubValues;

			public DebugValue(string name, List<DebugValue> subValues = null)
			{
				Name = name;
				SubValues = subValues ?? new List<DebugValue>();
			}
		}

		/// <summary>
		/// Returns defaultValue when debugTag has no stored entry.
		/// </summary>
		public object GetTagOrDefault(string debugTag, object defaultValue)
		{
			return DebugManagerTag.TryGetValue(debugTag, out var value) ? value : defaultValue;
		}

		/// <summary>
		/// Bounds on the scale factor applied to the overlay's size.
		/// </summary>
		private const float MIN_SIZE_FACTOR = 0.9f;

		private const float MAX_SIZE_FACTOR = 1.7f;

		/// <summary>
		/// Share of the screen's shorter side that counts as a corner.
		/// </summary>
		private const float CORNER_SIZE = 0.2f;

		private static readonly string[] s_zoomLabels = { "x0.9", "x1.3", "x1.7" };

		private readonly List<Panel> m_panels = new List<Panel>();

		private readonly SortedDictionary<string, string> m_watches = new SortedDictionary<string, string>();

		/// <summary>
		/// Menus grouped under each category name; SortedDictionary keeps categories in
		/// alphabetical order.
		/// </summary>
		private SortedDictionary<string, List<global::IDebugMenu>> m_debugMenus;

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
		/// Screen corners used for touch input, in tap order: top left, top right, bottom right,
		/// bottom left (1 is the right or top edge).
		/// </summary>
		private static readonly Vector2Int[] s_touchCorners = { new Vector2Int(0, 1), new Vector2Int(1, 1), new Vector2Int(1, 0), new Vector2Int(0, 0) };

		private bool m_locked;

		private string m_password;

		private GUIStyle m_titleStyle;
	}
}
