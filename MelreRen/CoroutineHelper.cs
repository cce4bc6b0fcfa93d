using System;
using System.Collections;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Runs coroutines for code that has no MonoBehaviour of its own, on a hidden runner object
	/// kept across scenes.
	/// </summary>
	public static class CoroutineHelper
	{
		private static CoroutineRunner s_runner;

		public static MonoBehaviour Runner
		{
			get
			{
				if (s_runner == null)
				{
					GameObject go = new GameObject("CoroutineHelper");
					UnityEngine.Object.DontDestroyOnLoad(go);
					s_runner = go.AddComponent<CoroutineRunner>();
				}
				return s_runner;
			}
		}

		public static Coroutine Start(IEnumerator routine)
		{
			return Runner.StartCoroutine(routine);
		}

		/// <summary>
		/// Waits the given number of frames, then runs the action unless owner was destroyed.
		/// </summary>
		public static IEnumerator DelayedFrame(GameObject owner, Action action, int frames)
		{
			for (int i = 0; i < frames; i++) yield return null;
			if (owner != null) action();
		}

		private class CoroutineRunner : MonoBehaviour
		{
		}
	}

	public static class UnityExtensions
	{
		public static void SetParent(this GameObject go, GameObject parent)
		{
			go.transform.SetParent(parent.transform);
		}

		public static T GetOrAddComponent<T>(this Component component) where T : Component
		{
			T found = component.GetComponent<T>();
			return found != null ? found : component.gameObject.AddComponent<T>();
		}
	}
}
