/*
 * ISerializationSurrogate classes that write Color, Vector2, Vector3, Vector2Int and Vector3Int as
 * their named components and rebuild them from those entries. UnityObjectSurrogate is also a
 * surrogate selector: it claims every UnityEngine.Object type and hands any other type to the next
 * selector in its chain.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MelreRen
{
    internal class SerializationSurrogates
    {
        internal class ColorSurrogate : ISerializationSurrogate
        {
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                Color c = (Color)obj;
                // nameof yields the member names, so entries are stored as "r", "g", "b" and "a",
                // and the reader must use the same keys.
                info.AddValue(nameof(c.r), c.r);
                info.AddValue(nameof(c.g), c.g);
                info.AddValue(nameof(c.b), c.b);
                info.AddValue(nameof(c.a), c.a);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                // Color is a struct, so c is an unboxed copy; the values read back reach the
                // caller only through the returned box, not through obj.
                var c = (Color)obj;
                c.r = info.GetSingle(nameof(c.r));
                c.g = info.GetSingle(nameof(c.g));
                c.b = info.GetSingle(nameof(c.b));
                c.a = info.GetSingle(nameof(c.a));
                return c;
            }
        }

        internal class Vector3Surrogate : ISerializationSurrogate
        {
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                Vector3 vector = (Vector3)obj;
                // Stored as float entries "x", "y" and "z", read back with GetSingle in the same
                // names.
                info.AddValue(nameof(vector.x), vector.x);
                info.AddValue(nameof(vector.y), vector.y);
                info.AddValue(nameof(vector.z), vector.z);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                var v = (Vector3)obj;
                v.x = info.GetSingle(nameof(v.x));
                v.y = info.GetSingle(nameof(v.y));
                v.z = info.GetSingle(nameof(v.z));
                return v;
            }
        }

        internal class Vector2Surrogate : ISerializationSurrogate
        {
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                // Same scheme as Vector3 without z.
                Vector2 vector = (Vector2)obj;
                info.AddValue(nameof(vector.x), vector.x);
                info.AddValue(nameof(vector.y), vector.y);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                var v = (Vector2)obj;
                v.x = info.GetSingle(nameof(v.x));
                v.y = info.GetSingle(nameof(v.y));
                return v;
            }
        }

        internal class Vector3IntSurrogate : ISerializationSurrogate
        {
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                Vector3Int vector = (Vector3Int)obj;
                // Int components, so the reader uses GetInt32 to match what was written.
                info.AddValue(nameof(vector.x), vector.x);
                info.AddValue(nameof(vector.y), vector.y);
                info.AddValue(nameof(vector.z), vector.z);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                var v = (Vector3Int)obj;
                v.x = info.GetInt32(nameof(v.x));
                v.y = info.GetInt32(nameof(v.y));
                v.z = info.GetInt32(nameof(v.z));
                return v;
            }
        }

        internal class Vector2IntSurrogate : ISerializationSurrogate
        {
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                Vector2Int vector = (Vector2Int)obj;
                info.AddValue(nameof(vector.x), vector.x);
                info.AddValue(nameof(vector.y), vector.y);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                var v = (Vector2Int)obj;
                v.x = info.GetInt32(nameof(v.x));
                v.y = info.GetInt32(nameof(v.y));
                return v;
            }
        }

        /// <summary>
        /// Unity objects inside saved data (items, currencies, skins) are written as their name and
        /// come back as the loaded object of that type and name, so dictionary keys still hit.
        /// </summary>
        internal class UnityObjectSurrogate : ISerializationSurrogate, ISurrogateSelector
        {
            private ISurrogateSelector m_next;

            /// <summary>
            /// Holds the selector consulted for every type that is not a Unity object.
            /// </summary>
            public void ChainSelector(ISurrogateSelector selector) => m_next = selector;

            public ISurrogateSelector GetNextSelector() => m_next;

            public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
            {
                // selector is set to this first, but when the call is forwarded, the next selector
                // overwrites it through the same out parameter.
                selector = this;
                // Any type deriving from UnityEngine.Object, such as a ScriptableObject or a
                // Texture2D, gets this surrogate.
                return typeof(Object).IsAssignableFrom(type) ? this : m_next.GetSurrogate(type, context, out selector);
            }

            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                // Only the name is written, so names must be unique per type for the object to be
                // found again on load.
                info.AddValue("name", ((Object)obj).name);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                string name = info.GetString("name");
                // Searches all loaded objects of obj's runtime type, including assets and inactive
                // objects, and returns the first with a matching name, or null when none matches;
                // obj serves only to supply that type.
                return Resources.FindObjectsOfTypeAll(obj.GetType()).FirstOrDefault(o => o.name == name);
            }
        }
    }
}
