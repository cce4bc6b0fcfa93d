using System;
using System.Collections;
using UnityEngine;

namespace MelreRen
{
	public static class UpdateManager
	{
		/// <summary>
		/// Runs the action once after delay seconds of game time, as a coroutine of the owner, so
		/// it is dropped if the owner is disabled or destroyed first.
		/// </summary>
		public static void AddInvoke(MonoBehaviour owner, Action action, float delay)
		{
			owner.StartCoroutine(InvokeAfter(action, delay));
		}

		private static IEnumerator InvokeAfter(Action action, float delay)
		{
			yield return new WaitForSeconds(delay);
			action();
		}
	}
}
