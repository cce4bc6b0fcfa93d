using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MelreRen
{
	// A UIView whose items (icons, targets) are registered by name, for effects to find them.
	public class ScreenView : UIView
	{
		private readonly Dictionary<string, Transform> m_items = new Dictionary<string, Transform>();

		// Shows the named view (under parentName when given) unless it is visible, and runs
		// onShown once it is shown.
		public static void ShowOrOpen(string viewName, Action onShown)
		{
			ShowOrOpen(viewName, "", onShown);
		}

		public static void ShowOrOpen(string viewName, string parentName, Action onShown)
		{
			string path = string.IsNullOrEmpty(parentName) ? viewName : parentName + "/" + viewName;
			UIViewManager manager = UIViewManager.GetInstance();
			ScreenView view = manager?.GetView(path) as ScreenView;
			if (view == null)
			{
				return;
			}
			if (!view.IsVisible || view.IsHiding)
			{
				manager.ShowView(path);
			}
			view.OnShowOrAlreadyShow(onShown);
		}

		// The view of that name inside parent, or else the named view of the view manager.
		public static T GetView<T>(ScreenView parent, string viewName) where T : UIView
		{
			T child = parent != null ? parent.GetComponentsInChildren<T>(true).FirstOrDefault(view => view.name == viewName) : null;
			return child != null ? child : UIViewManager.GetView<T>(viewName);
		}

		// Runs the action now if the view is visible, else once on its next show.
		public void OnShowOrAlreadyShow(Action action)
		{
			if (IsVisible && !IsHiding)
			{
				action();
				return;
			}
			Action<bool> once = null;
			once = instant =>
			{
				OnShow -= once;
				action();
			};
			OnShow += once;
		}

		public void AddItemRelative(GameObject item, string itemName)
		{
			m_items[itemName] = item.transform;
		}

		public Transform GetItem(string itemName)
		{
			return m_items.TryGetValue(itemName, out Transform item) ? item : null;
		}
	}
}
