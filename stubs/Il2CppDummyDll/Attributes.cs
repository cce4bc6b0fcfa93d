// Stand-in for Il2CppDummyDll: the decompiler's Token/Address/FieldOffset/Attribute markers, which carry strings and do nothing.
using System;

namespace Il2CppDummyDll
{
    /// <summary>
    /// Four marker attributes, each only holding public string fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class TokenAttribute : Attribute { public string Token; }

    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class AddressAttribute : Attribute { public string RVA, Offset, VA, Slot; }

    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class FieldOffsetAttribute : Attribute { public string Offset; }

    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class AttributeAttribute : Attribute { public string Name, RVA, Offset; }
}
