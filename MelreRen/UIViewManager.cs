using MoreMountains.NiceVibrations;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelreRen
{
	/// <summary>
	/// A static class that manages the lifetime of UIView instances. 
	/// There can only be one instance of a view for every named view (and views that are still on their way out).
	/// <para>You can call RegisterAliveView/UnregisterAliveView if you know what you are doing.</para>
	/// <para>Normally you don't need to call this because creating a view from UIViewInfo will handle it automatically.</para>
	/// <para>It is best to restrict the creation & dispose of UIViewComponents only to UIView classes, so in concept it has exclusive access.</para>
	/// </summary>
	public class UIViewManager
	{
		// Stores all instances of UIView alive on the scene.
		private readonly Dictionary<string, UIView> m_aliveViewDictionary = new Dictionary<string, UIView>();

		// Stores all prefabs of UIView created from ResourceCache.
		private readonly Dictionary<string, UIView> m_prefabViewDictionary = new Dictionary<string, UIView>();

		internal UIFrameworkSaveData UIFrameworkSaveData { get; private set; } = null;

		/// <summary>
		/// The global animation manager; views, buttons and animation players play through it.
		/// </summary>
		public UIAnimationManager AnimationManager { get; private set; }

		/// <summary>
		/// The manager of this session, once Init has run.
		/// </summary>
		public static UIViewManager GetInstance()
		{
			return RootManager.GetInstance("_UIViewManager", out UIViewManager manager) && manager.UIFrameworkSaveData != null ? manager : null;
		}

		public static bool HasInstance()
		{
			return GetInstance() != null;
		}

		public static T GetView<T>(string viewName) where T : UIView
		{
			return GetInstance()?.GetView(viewName) as T;
		}

		/// <summary>
		/// The last registered named view of type T that is visible, or null.
		/// </summary>
		public static T GetActiveView<T>() where T : UIView
		{
			return GetInstance()?.m_aliveViewDictionary.Values.OfType<T>().LastOrDefault(view => view != null && view.IsVisible);
		}

		/// <summary>
		/// True when named views are alive and none of them is visible.
		/// </summary>
		public bool HasFullyHidden()
		{
			return m_aliveViewDictionary.Count > 0 && m_aliveViewDictionary.Values.All(view => view == null || !view.IsVisible);
		}

		/// <summary>
		/// Configure the UIFramework.
		/// </summary>

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		private static void RunOnStart()
		{
			// Init runs through the startup helper rather than directly, because this method is
			// static and the manager instance comes from RootManager.
			Utility.UnityHelper.ExecuteOnStartup(() =>
			{
				if (RootManager.GetInstance("_UIViewManager", out UIViewManager manager))
				{
					manager.Init();
				}
				else
				{
					Debug.LogFormat("[{0}] Wasn't able to get UIViewManager instance.", typeof(UIViewManager).Name);
				}
			}
								  );
		}

		private void Init()
		{
			// Must be set before any registration, since both register and unregister read the
			// view records from it.
			UIFrameworkSaveData = UIFrameworkSaveData.Instance;
			GameObject root = new GameObject("_UIViewManager");
			Object.DontDestroyOnLoad(root);
			AnimationManager = root.AddComponent<UIAnimationManager>();
			// Takes the prefab views listed in UIFrameworkSettings, each with its view record.
			UIFrameworkSettings settings = UIFrameworkSettings.Instance;
			if (settings == null || settings.UIViewPrefabs == null)
			{
				return;
			}
			foreach (UIView prefab in settings.UIViewPrefabs)
			{
				if (prefab != null && !m_prefabViewDictionary.ContainsKey(prefab.name))
				{
					m_prefabViewDictionary.Add(prefab.name, prefab);
					UIFrameworkSaveData.ViewRecordDictionary[prefab.name] = new UIFrameworkSaveData.UIFrameworkViewRecord();
				}
			}
		}

		/// <summary>
		/// Called from non-aliveView (prefabView) instance's SetActive function.
		/// </summary>
		/// <param name="view"></param>
		internal void RegisterAliveView(UIView view)
		{
			if (view == null)
			{
				Debug.LogWarningFormat("[{0}] RegisterAliveView failed. Param null.", GetType().Name);
				return;
			}

			// Anonymous views are never tracked by name, so any number of them may exist.
			if (view.IsNameless)
			{
				Debug.LogFormat("[{0}] RegisterAliveView passed. Anonymous view: ({1})", GetType().Name, view.gameObject.name);
				return;
			}

			string viewName = view.name;
			if (!m_aliveViewDictionary.ContainsKey(viewName))
			{
				// The first instance under a name wins; later ones are not added to the dictionary
				// and go on to the duplicate handling below.
				m_aliveViewDictionary.Add(viewName, view);
				Debug.LogFormat("[{0}] RegisterAliveView passed. Register named view: ({1})", GetType().Name, viewName);
			}
			else
			{
				Debug.LogWarningFormat("[{0}] RegisterAliveView passed. Instance exists for: ({1})", GetType().Name, viewName);
			}

			// get support component of UI framework (prefabView c# object itself doesn't have one)
			if (!UIFrameworkSaveData.ViewRecordDictionary.TryGetValue(viewName, out UIFrameworkSaveData.UIFrameworkViewRecord viewRecord))
			{
				// The view stays in the alive dictionary even though it gets no record handling.
				Debug.LogErrorFormat("[{0}] RegisterAliveView failed: ({1}) Record not found.", GetType().Name, viewName);
				
				return;
			}

			// if the view is registered by accident and we don't want it this instance might be destroyed
			if (viewRecord.ShouldDestroyRegisteredView)
			{
				Debug.LogFormat("[{0}] RegisterAliveView failed: ({1}) Record says not to register.", GetType().Name, viewName);
				
				return;
			}
			
			// check if there are other registration information
			IViewRegistrationPostprocessor processor = view.GetComponent<IViewRegistrationPostprocessor>();
			
			Debug.LogFormat($"[{GetType().Name}] Registration for {viewName} has registration count: ({viewRecord.RegistrationCount})");
			// The count tracks how many instances have tried to register under this name; only the
			// first one (count 1) receives the saved data, later ones forward their params to the
			// existing instance.
			viewRecord.RegistrationCount++;

			if (viewRecord.RegistrationCount == 1)
			{
				// do v-system related stuff
				if (viewRecord.HasData)
				{
					viewRecord.GetFrameworkData(out UIFrameworkData data);
				
					Debug.LogFormat("[{0}] RegisterAliveView passed: ({1}) HasData or NeedsData.", GetType().Name, viewName);
					
					if (!view.TryRegisterView(in data, in viewRecord.FrameworkViewParams))
					{
						// cleaning up
						Debug.LogFormat("[{0}] RegisterAliveView failed: ({1}) Register into view failed. "
										+ "Not having data or wrong (early attempt) viewParams.", GetType().Name, viewName);
						
						// Undo the increment so a later instance can still become the first
						// registration and receive the data.
						viewRecord.RegistrationCount--;
					}
					else
					{
						processor?.OnRegisteredViewInstance();
						view.RegisterViewReady();
					}
				}
				else
				{
					Debug.LogFormat("[{0}] RegisterAliveView passed: ({1}). Doesn't need data.", GetType().Name, viewName);
					view.RegisterViewReady();
				}
			}
			else
			{
				// we have an existing instance that should just receive the new viewParams
				UIView existingView = GetView(viewName);
				if (existingView != null)
				{
					// let's hope the existing instance can deal with viewParams
					existingView.TryRegisterView(UIFrameworkData.EmptyData, in viewRecord.FrameworkViewParams);
				}
				else
				{
					// well, we don't have an existing instance that gets receive the viewParams
					Debug.LogErrorFormat("[{0}] RegisterAliveView failed: ({1}). Record says there's already a registration, but no existing instance found.",
										 GetType().Name,
										 viewName);
				}
				
				// at anyway this registered view instance should be destroyed
				// so its registration is undone, and the count holds the existing instance alone
				viewRecord.RegistrationCount--;
				if (view.gameObject != null)
				{
					// The duplicate instance is destroyed, which keeps at most one live instance
					// per name.
					Object.Destroy(view.gameObject);
				}
			}
		}

		/// <summary>
		/// called by UIView this. gameObject is being disposed of.
		/// </summary>
		/// <param name="view"></param>
		internal void UnregisterAliveView(UIView view)
		{
			if (view == null)
			{
				Debug.LogWarningFormat("[{0}] UnregisterAliveView failed (param null)", GetType().Name);
				return;
			}

			if (view.IsNameless)
			{
				Debug.LogFormat("[{0}] UnregisterAliveView passed. Anonymous view: ({1})", GetType().Name, view.gameObject.name);
				return;
			}

			string viewName = view.name;

			// An untracked duplicate leaves the tracked view of its name and its record alone.
			if (m_aliveViewDictionary.TryGetValue(viewName, out UIView aliveView) && aliveView != view)
			{
				return;
			}

			if (m_aliveViewDictionary.ContainsKey(viewName))
			{
				// Removal happens before the record checks, so the name is freed even when the
				// record is missing or marked for destruction.
				m_aliveViewDictionary.Remove(viewName);
				Debug.LogFormat("[{0}] Unregister alive view: ({1}) success.", GetType().Name, viewName);
			}

			// get support component of UI framework (prefabView c# object itself doesn't have one)
			if (!UIFrameworkSaveData.ViewRecordDictionary.TryGetValue(viewName, out UIFrameworkSaveData.UIFrameworkViewRecord viewRecord))
			{
				Debug.LogErrorFormat("[{0}] UnregisterAliveView failed: ({1}) Record not found.", GetType().Name, viewName);
				return;
			}
			
			// if the view is registered by accident and we don't want it this instance might be destroyed
			if (viewRecord.ShouldDestroyRegisteredView)
			{
				Debug.LogFormat("[{0}] UnregisterAliveView failed: ({1}) Record says not to register.", GetType().Name, viewName);
				
				return;
			}
			
			// check if manager should call for data encapsulation
			if (viewRecord.RegistrationCount <= 1)
			{
				view.UnRegisterViewToData();
			}

			viewRecord.RegistrationCount--;
			// A negative count means more unregistrations than registrations; clamp to 0 so the
			// next registration is again treated as the first.
			if (viewRecord.RegistrationCount < 0)
			{
				Debug.LogErrorFormat($"[{GetType().Name}] UnregisterAliveView had above 0 registration count. That's impossible.");
				viewRecord.RegistrationCount = 0;
			}
			else if (viewRecord.RegistrationCount == 0)
			{
				viewRecord.SetTypical();
				Debug.LogFormat($"[{GetType().Name}] UnregisterAliveView said to set the typical record for: ({viewName})");
			}
			else
			{
				// Other registrations remain, so the record is set to carry no data for them.
				viewRecord.SetForNoData();
				Debug.LogFormat($"[{GetType().Name}] UnregisterAliveView bet they're all equal.");
			}
		}

		/// <summary>
		/// Return an instance (prefabView itself is not an instance, but it has a method that's responsible to return an instance)
		/// </summary>
		/// <param name="viewName"></param>
		/// <returns></returns>
		public UIView GetView(string viewName)
		{
			if (m_aliveViewDictionary.TryGetValue(viewName, out UIView viewInstance))
			{
				return viewInstance;
			}

			// Falls back to creating an instance from the stored template; null is returned when
			// neither exists or the template refuses.
			if (m_prefabViewDictionary.TryGetValue(viewName, out UIView viewPrefab) && viewPrefab != null && viewPrefab.TryRegisterAgainstOwners(out UIView instance))
			{
				return instance;
			}
			else
			{
				Debug.LogWarningFormat("[{0}] GetView failed: No view found with name {1}.", GetType().Name, viewName);
				return null;
			}
		}

		public UIView ShowView(string viewName, bool instantAction = false)
		{
			// Only names with a stored template can be shown, even if an alive instance exists
			// under that name.
			if (!m_prefabViewDictionary.TryGetValue(viewName, out var _))
			{
				Debug.LogErrorFormat("[{0}] ShowView refused: ({1}) doesn't exist in PrefabDictionary", GetType().Name, viewName);
				return null;
			}

			UIView viewInstance = GetView(viewName);
			if (viewInstance != null)
			{
				viewInstance.Show(instantAction);
			}

			return viewInstance;
		}

		public void HideView(string viewName, bool instantAction = false)
		{
			// Hiding never creates an instance; it acts only on views already in the alive
			// dictionary.
			if (!m_aliveViewDictionary.TryGetValue(viewName, out UIView oldView) || oldView == null)
			{
				Debug.LogWarningFormat("[{0}] HideView fail, view with name ({1}) is null", GetType().Name, viewName);
				return;
			}

			if (oldView.IsNameless)
			{
				Debug.LogWarningFormat("[{0}] HideView fail, view with name ({1}) is hideable", GetType().Name, viewName);
				return;
			}
			oldView.Hide(instantAction);
		}

		public void ChangeViewVisibility(string viewName, bool shouldShow, bool instantAction = false)
		{
			if (shouldShow)
			{
				ShowView(viewName, instantAction);
			}
			else
			{
				HideView(viewName, instantAction);
			}
		}

		/// <summary>
		/// <inheritdoc cref="GetView"/>
		/// <para>Not using this unless you know what you are doing :)</para>
		/// </summary>
		/// <param name="view"></param>
		/// <returns></returns>

		private static UIView CreateUIViewFromPrefab(UIView view)
		{
			if (view != null)
			{
				if (view.TryRegisterAgainstOwners(out UIView instance))
				{
					return instance;
				}
				else
				{
					Debug.LogErrorFormat("[UIViewManager] CreateUIViewFromPrefab: " + 
										 "({0}) doesn't support being created by this method", view.name);
					return null;
				}
			}
			else
			{
				Debug.LogWarningFormat("[UIViewManager] CreateUIViewFromPrefab: Attempt with a null parameter.");
				return null;
			}
		}

		/// <summary>
		/// Using this to get all alive views is actually fine,
		/// because it counts on UIViewManager dictionaries.
		/// When a view is destroyed, the UnregisterAliveView will remove the entries.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<UIView> GetAllAliveNamedViews()
		{
			// Returns the live dictionary view, not a copy; registering or unregistering while
			// enumerating it throws.
			return m_aliveViewDictionary.Values;
		}
	}
}
