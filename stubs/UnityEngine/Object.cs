// Stand-in for Unity's UnityEngine.Object: name, fake null once destroyed, Destroy/Instantiate/Find, saved as a reference.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    [Serializable]
    public class Object : ISerializable
    {
        internal static readonly List<Object> s_all = new List<Object>();
        static int s_nextId;
        int m_id;
        internal string m_name = "";
        internal bool m_dying, m_destroyed, m_awoken, m_live;

        public Object() { m_id = ++s_nextId; s_all.Add(this); }

        public string name
        {
            get => this is Component c && c.m_gameObject is not null ? c.m_gameObject.m_name : m_name;
            set { if (this is Component c && c.m_gameObject is not null) c.m_gameObject.m_name = value; else m_name = value; }
        }

        public override int GetHashCode() => m_id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_destroyed, bNull = b is null || b.m_destroyed;
            return aNull || bNull ? aNull && bNull && (a is null || b is null || ReferenceEquals(a, b)) : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is not null && !o.m_destroyed;

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj) StandInEngine.s_pendingDestroy.Add((obj, Time.timeAsDouble + t));
        }

        // Only one scene is ever loaded here, so no object is unloaded with it: keeping one needs nothing more.
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();

        /// <summary>
        /// Every live Object made so far is searched. Anything not on a GameObject passes the
        /// active test, so assets such as materials and ScriptableObjects are returned too, unlike
        /// Unity's version, which returns no assets.
        /// </summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            s_all.OfType<T>().Where(o => o && (includeInactive || (o as GameObject ?? (o as Component)?.gameObject)?.activeInHierarchy != false)).ToArray();

        public static T Instantiate<T>(T original, Transform parent = null, bool worldPositionStays = false) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo is null)
            {
                var copy = (T)CopyValue(original, map, true);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject so) StandInEngine.Refresh(so);
                return copy;
            }
            var pairs = new List<(Component, Component)>();
            var root = CloneTree(srcGo, map, pairs);
            root.m_active = false;
            foreach (var (src, dst) in pairs)
            {
                if (src is Transform st) ((Transform)dst).CopyFrom(st);
                else
                {
                    if (src is ISerializationCallbackReceiver before) before.OnBeforeSerialize();
                    CopyFields(src, dst, src.GetType(), map);
                    if (src is Behaviour sb) ((Behaviour)dst).m_enabled = sb.m_enabled;
                    if (dst is ISerializationCallbackReceiver after) after.OnAfterDeserialize();
                }
            }
            root.m_name = srcGo.m_name + "(Clone)";
            if (parent is null || worldPositionStays)
            {
                root.transform.position = srcGo.transform.position;
                root.transform.rotation = srcGo.transform.rotation;
            }
            root.transform.SetParent(parent, worldPositionStays);
            root.m_active = srcGo.m_active;
            StandInEngine.RefreshTree(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.m_name, src.transform is RectTransform) { m_active = false, layer = src.layer };
            foreach (var c in src.m_components)
            {
                var copy = c is Transform ? go.transform : (Component)New(c.GetType());
                map[c] = copy;
                pairs.Add((c, copy));
                if (!(c is Transform)) go.Attach(copy);
            }
            map[src] = go;
            foreach (var child in src.transform.m_children.ToArray())
                CloneTree(child.gameObject, map, pairs).transform.SetParent(go.transform, false);
            go.m_active = src.m_active;
            return go;
        }

        static object New(Type t)
        {
            if (!t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) is not null)
                return Activator.CreateInstance(t, true);
            var o = RuntimeHelpers.GetUninitializedObject(t);
            if (o is Object u) { u.m_id = ++s_nextId; s_all.Add(u); }
            return o;
        }

        // Copies like Unity's serializer: stand-in types copy every field not marked [NonSerialized]; project types copy
        // their serialized fields (public or [SerializeField]) of serializable types. References into the clone are re-pointed.
        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (var k = type; k != null && k != typeof(Object) && k != typeof(Component) && k != typeof(Behaviour) && k != typeof(MonoBehaviour)
                 && k != typeof(ScriptableObject) && k.Assembly != typeof(object).Assembly; k = k.BaseType)
            {
                bool stub = k.Assembly == typeof(Object).Assembly;
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    bool byRef = f.IsDefined(typeof(SerializeReference));
                    if (!stub && (f.IsInitOnly || !(f.IsPublic || byRef || f.IsDefined(typeof(SerializeField))) || !(byRef || Serializable(f.FieldType)))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, false));
                }
            }
        }

        // Unity's serializer never leaves a serialized field null: strings, arrays, lists and [Serializable] classes
        // (UnityEvent among them) of a new component or asset exist before Awake.
        internal static void FillSerialized(object o, int depth = 0)
        {
            // Filling stops after seven nested levels (depth 0 to 6), fewer than the ten levels
            // Unity's serializer goes to.
            for (var k = o.GetType(); depth < 7 && k != null && k.Assembly != typeof(Object).Assembly && k.Assembly != typeof(object).Assembly; k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var t = f.FieldType;
                    if (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(t)
                        || typeof(Object).IsAssignableFrom(t) || t.IsValueType || t.IsAbstract || f.GetValue(o) != null) continue;
                    object v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : New(t);
                    f.SetValue(o, v);
                    if (!(v is string) && !t.IsArray) FillSerialized(v, depth + 1);
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly
                || (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly);
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool asset)
        {
            if (v is null || v is string || v is Delegate || v is Type) return v;
            if (v is Object o && !asset) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a && t.GetArrayRank() == 1)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = r;
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, false), i);
                return r;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(t);
                map[v] = r;
                foreach (var e in list) r.Add(CopyValue(e, map, false));
                return r;
            }
            if (v is IDictionary dict && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var r = (IDictionary)Activator.CreateInstance(t);
                map[v] = r;
                foreach (DictionaryEntry e in dict) r[CopyValue(e.Key, map, false)] = CopyValue(e.Value, map, false);
                return r;
            }
            // A value of a class that is not serializable, or that belongs to the system library,
            // is not copied: the clone shares the very same instance with the source.
            if (!(v is Object) && (!t.IsSerializable || t.Assembly == typeof(object).Assembly)) return v;
            if (v is ISerializationCallbackReceiver before) before.OnBeforeSerialize();
            var copy = New(t);
            map[v] = copy;
            CopyFields(v, copy, t, map);
            if (copy is ISerializationCallbackReceiver after) after.OnAfterDeserialize();
            return copy;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(ObjectReference));
            info.AddValue("type", GetType().AssemblyQualifiedName);
            info.AddValue("name", name);
        }

        // What a saved Object turns into: on load it resolves to the registered resource, else the live object, of that type and name.
        [Serializable]
        sealed class ObjectReference : ISerializable, IObjectReference
        {
            readonly string m_type, m_name;

            ObjectReference(SerializationInfo info, StreamingContext context) { m_type = info.GetString("type"); m_name = info.GetString("name"); }

            public void GetObjectData(SerializationInfo info, StreamingContext context) => throw new NotSupportedException();

            public object GetRealObject(StreamingContext context)
            {
                var type = Type.GetType(m_type);
                bool Match(Object o) => o && o.GetType() == type && o.name == m_name;
                var found = Resources.s_assets.Select(a => a.asset).FirstOrDefault(Match) ?? s_all.FirstOrDefault(Match);
                if (found is not null) return found;
                // Like Unity's missing reference: an object of that type that compares equal to null.
                var missing = (Object)RuntimeHelpers.GetUninitializedObject(type);
                (missing.m_name, missing.m_destroyed) = (m_name, true);
                return missing;
            }
        }

        // Lets a BinaryFormatter save Objects whose own class is not marked [Serializable] as references too.
        internal sealed class ReferenceSelector : ISurrogateSelector, ISerializationSurrogate
        {
            ISurrogateSelector m_next;

            public void ChainSelector(ISurrogateSelector selector) => m_next = selector;
            public ISurrogateSelector GetNextSelector() => m_next;

            public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
            {
                selector = this;
                if (typeof(Object).IsAssignableFrom(type)) return this;
                selector = null;
                return m_next?.GetSurrogate(type, context, out selector);
            }

            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context) => ((Object)obj).GetObjectData(info, context);
            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector) => throw new NotSupportedException();
        }
    }
}
