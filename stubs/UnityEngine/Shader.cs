// Stand-in for Unity's Shader: found by name, stable property ids, global values readable back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<int, object> s_globals = new Dictionary<int, object>();

        static Shader() => StandInEngine.Resetting += s_globals.Clear;

        public static Shader Find(string name)
        {
            // Any name yields a shader here, whereas Unity returns null for a shader it cannot
            // find.
            if (!s_shaders.TryGetValue(name, out var shader) || shader == null) s_shaders[name] = shader = new Shader { name = name };
            return shader;
        }

        public static int PropertyToID(string name)
        {
            if (!s_ids.TryGetValue(name, out int id)) s_ids[name] = id = s_ids.Count + 1;
            return id;
        }

        internal static T Read<T>(Dictionary<int, object> values, int id) => values.TryGetValue(id, out var v) && v is T t ? t : default;

        public static void SetGlobalFloat(string name, float value) => SetGlobalFloat(PropertyToID(name), value);
        public static void SetGlobalFloat(int id, float value) => s_globals[id] = value;
        public static void SetGlobalInt(string name, int value) => SetGlobalFloat(PropertyToID(name), value);
        public static void SetGlobalInt(int id, int value) => SetGlobalFloat(id, value);
        public static void SetGlobalColor(string name, Color value) => SetGlobalColor(PropertyToID(name), value);
        public static void SetGlobalColor(int id, Color value) => s_globals[id] = value;
        public static void SetGlobalTexture(string name, Texture value) => SetGlobalTexture(PropertyToID(name), value);
        public static void SetGlobalTexture(int id, Texture value) => s_globals[id] = value;

        public static Color GetGlobalColor(string name) => GetGlobalColor(PropertyToID(name));
        public static Color GetGlobalColor(int id) => Read<Color>(s_globals, id);
    }
}
