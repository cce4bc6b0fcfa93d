using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Marks an array indexed by an enum, so the inspector labels each element with its enum name.
    /// </summary>
    public class EnumNamedArrayAttribute : PropertyAttribute
    {
        public EnumNamedArrayAttribute(Type enumType)
        {
        }
    }
}
