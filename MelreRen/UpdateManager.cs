using System;
using System.Collections;
using UnityEngine;

namespace MelreRen
{
	public static class UpdateManager
	{
		/// <summary>
		/// Runs the action once after delay seconds of game time, on CoroutineHelper's runner, so it
		/// still runs if the owner is switched off meanwhile; it is dropped if the owner is destroyed first.
		/// </summary>
		public static void AddInvoke(MonoBehaviour owner, Action action, float delay)
		{
			CoroutineHelper.Start(InvokeAfter(owner, action, delay));
		}

		private static IEnumerator InvokeAfter(MonoBehaviour owner, Action action, float delay)
		{
			yield return new WaitForSeconds(delay);
			if (owner != null) action();
		}
	}
}
