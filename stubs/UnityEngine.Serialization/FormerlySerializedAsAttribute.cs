// Stand-in for Unity's UnityEngine.Serialization: the namespace is imported by the project, nothing in it is used.
using System;

namespace UnityEngine.Serialization
{
    public sealed class FormerlySerializedAsAttribute : Attribute { }
}
