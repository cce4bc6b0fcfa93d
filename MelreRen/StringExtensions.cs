using System;
using System.Linq;

namespace MelreRen
{
	public static class StringExtensions
	{
		/// <summary>
		/// True when a loaded assembly defines a type of this name, e.g. "MasterAudio".
		/// </summary>
		public static bool Exists(this string typeName)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Any(assembly => assembly.GetTypes().Any(type => type.Name == typeName));
		}
	}
}
