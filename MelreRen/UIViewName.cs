using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Represent a name of an existing UIView in string.
	/// </summary>
	[System.Serializable]
	public struct UIViewName
	{
		public string Name;

		/// <summary>
		/// Lets a UIViewName be passed wherever a view name string is expected, such as ShowView.
		/// </summary>
		public static implicit operator string(UIViewName viewName) => viewName.Name;
		public override string ToString() => Name;
	}
}
