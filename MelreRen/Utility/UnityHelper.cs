using System;

namespace MelreRen.Utility
{
	public static class UnityHelper
	{
		/// <summary>
		/// Callers are the start-up hooks, so the action runs at once, as part of the start.
		/// </summary>
		public static void ExecuteOnStartup(Action action)
		{
			action();
		}
	}
}
