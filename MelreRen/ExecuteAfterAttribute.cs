using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Runs the script after the given ones: its order is one past the latest of theirs.
    /// </summary>
    public class ExecuteAfterAttribute : DefaultExecutionOrder
    {
        public ExecuteAfterAttribute(Type[] types) : base(types.Max(type => type.GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0) + 1)
        {
        }
    }
}
