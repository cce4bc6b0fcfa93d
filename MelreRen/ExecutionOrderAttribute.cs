using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// The project's name for Unity's script execution order: lower orders run first.
    /// </summary>
    public class ExecutionOrderAttribute : DefaultExecutionOrder
    {
        public ExecutionOrderAttribute(int order = 0) : base(order)
        {
        }
    }
}
