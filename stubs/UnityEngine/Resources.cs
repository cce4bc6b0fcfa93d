// Stand-in for Unity's Resources and TextAsset: loads the assets the host registered, and text files under the repo's Resources/ folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text = "") => this.text = text;
        public string text { get; }
    }

    public static class Resources
    {
        internal static readonly List<(string path, Object asset)> s_assets = new List<(string, Object)>();

        public static T Load<T>(string path) where T : Object
        {
            var found = s_assets.FirstOrDefault(a => a.path == path && a.asset is T && a.asset).asset as T;
            // Only registered assets and TextAssets read from disk are found here, whereas Unity
            // loads assets of any type from a Resources folder.
            if (found != null || !typeof(T).IsAssignableFrom(typeof(TextAsset))) return found;
            var file = FindFile(path);
            if (file == null) return null;
            var asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            s_assets.Add((path, asset));
            return asset as T;
        }

        /// <summary>
        /// Only registered assets are listed here, whereas Unity also loads the files in the
        /// Resources folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            s_assets.Where(a => (path == "" || a.path == path || a.path.StartsWith(path + "/")) && a.asset is T && a.asset)
                .Select(a => (T)a.asset).Distinct().ToArray();

        public static Object[] FindObjectsOfTypeAll(Type type) =>
            s_assets.Select(a => a.asset).Concat(Object.s_all).Where(o => o && type.IsInstanceOfType(o)).Distinct().ToArray();

        // Unity loads "folder/name" from Resources/folder/name.<any extension>; the folder is found walking up from here.
        static string FindFile(string path)
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var folder = Path.Combine(dir.FullName, "Resources", Path.GetDirectoryName(path) ?? "");
                    if (!Directory.Exists(folder)) continue;
                    var file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() ?? Path.Combine(folder, Path.GetFileName(path));
                    if (File.Exists(file)) return file;
                }
            return null;
        }
    }
}
