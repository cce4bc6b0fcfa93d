/*
 * Every object that LoadOrCreate hands out stays cached in s_loadedData under its file name, so
 * Save, SaveAll and the Saver's pause and quit hooks can serialize those same instances back into
 * CurrentSlotDirectory. Init must run before any load, because it sets both slot names and creates
 * the Saver. SetActiveSlot only records a choice, so reads and writes stay on CurrentSlot for the
 * rest of the session.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Keeps every data object it loaded under its file name and writes them back with
    /// BinaryFormatter into the current save slot, a folder under Application.persistentDataPath.
    /// The slot made active is the one the next start uses.
    /// </summary>
    public static class YSRVSaveSystem
    {
        private const string DEFAULT_SLOT = "Default";

        /// <summary>
        /// Maps a file name to the object last loaded or created for it. Save and SaveAll write
        /// only what is here, so data that never passed through LoadOrCreate is never written.
        /// </summary>
        private static readonly Dictionary<string, object> s_loadedData = new Dictionary<string, object>();

        /// <summary>
        /// The slot this session reads and writes.
        /// </summary>
        public static string CurrentSlot { get; private set; }

        /// <summary>
        /// The slot the next start uses.
        /// </summary>
        public static string ActiveSlot { get; private set; }

        public static string CurrentSlotDirectory => Path.Combine(SlotsDirectory, CurrentSlot);

        private static string SlotsDirectory => Path.Combine(Application.persistentDataPath, "Saves");

        private static string ActiveSlotFile => Path.Combine(SlotsDirectory, "ActiveSlot.txt");

        /// <summary>
        /// Runs once at start, before the first scene loads, so both slot names are set before any
        /// LoadOrCreate builds a path from CurrentSlot.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterAssembliesLoaded)]
        private static void Init()
        {
            s_loadedData.Clear();
            // Until ActiveSlot.txt exists the slot is "Default"; otherwise the file's text is used
            // as the slot folder name exactly as written.
            ActiveSlot = File.Exists(ActiveSlotFile) ? File.ReadAllText(ActiveSlotFile) : DEFAULT_SLOT;
            CurrentSlot = ActiveSlot;
            var saver = new GameObject(nameof(YSRVSaveSystem)).AddComponent<Saver>();
            // DontDestroyOnLoad keeps the Saver, and so the automatic saves, alive across scene
            // changes.
            Object.DontDestroyOnLoad(saver.gameObject);
        }

        public static T LoadOrCreate<T>(string file, T defaultValue)
        {
            var path = Path.Combine(CurrentSlotDirectory, file);
            var data = defaultValue;
            // A missing file gives back defaultValue, which reaches disk only at the next save; a
            // file holding something other than a T makes the cast throw.
            if (File.Exists(path))
            {
                using (var stream = File.OpenRead(path))
                    data = (T)CreateFormatter().Deserialize(stream);
            }
            // This replaces any object cached earlier under the same file name, so later saves
            // write this one instead.
            s_loadedData[file] = data;
            return data;
        }

        /// <summary>
        /// Writes one data object that LoadOrCreate returned.
        /// </summary>
        public static void Save(object data)
        {
            // On object operands, == compares references, so only the exact instance returned by
            // LoadOrCreate matches; one object cached under two file names is written to both.
            foreach (var pair in s_loadedData.Where(pair => pair.Value == data).ToList())
                Write(pair.Key, pair.Value);
        }

        public static void SaveAll()
        {
            foreach (var pair in s_loadedData)
                Write(pair.Key, pair.Value);
        }

        public static void SaveOverrides()
        {
            // This writes the override cache only if that very object was loaded through
            // LoadOrCreate; otherwise Save finds no match and writes nothing.
            Save(GameParametersManager.m_overrideCache);
        }

        public static string[] GetSaveSlots()
        {
            // Creating the current slot folder first means SlotsDirectory exists, so
            // GetDirectories does not throw, and the current slot is always in the list.
            Directory.CreateDirectory(CurrentSlotDirectory);
            return Directory.GetDirectories(SlotsDirectory).Select(Path.GetFileName).OrderBy(slot => slot).ToArray();
        }

        public static void CreateSaveSlot(string slot)
        {
            // This only makes the folder; the slot is neither current nor active afterwards.
            Directory.CreateDirectory(Path.Combine(SlotsDirectory, slot));
        }

        public static void SetActiveSlot(string slot)
        {
            Directory.CreateDirectory(SlotsDirectory);
            // CurrentSlot is left as it is and the slot folder is not created, so the new slot
            // takes effect only when Init reads this file at the next start.
            File.WriteAllText(ActiveSlotFile, slot);
            ActiveSlot = slot;
        }

        private static void Write(string file, object data)
        {
            Directory.CreateDirectory(CurrentSlotDirectory);
            // File.Create truncates an existing file, so each write replaces the whole file.
            using (var stream = File.Create(Path.Combine(CurrentSlotDirectory, file)))
                CreateFormatter().Serialize(stream, data);
        }

        private static BinaryFormatter CreateFormatter()
        {
            // A fresh formatter is built for every read and write. The surrogates let Color and
            // the vector structs serialize, and the formatter gets the same context they were
            // registered under, so it finds them.
            var selector = new SurrogateSelector();
            var context = new StreamingContext(StreamingContextStates.All);
            selector.AddSurrogate(typeof(Color), context, new SerializationSurrogates.ColorSurrogate());
            selector.AddSurrogate(typeof(Vector3), context, new SerializationSurrogates.Vector3Surrogate());
            selector.AddSurrogate(typeof(Vector2), context, new SerializationSurrogates.Vector2Surrogate());
            selector.AddSurrogate(typeof(Vector3Int), context, new SerializationSurrogates.Vector3IntSurrogate());
            selector.AddSurrogate(typeof(Vector2Int), context, new SerializationSurrogates.Vector2IntSurrogate());
            var objectReferences = new SerializationSurrogates.UnityObjectSurrogate();
            // objectReferences becomes the outer selector, with the struct surrogates chained
            // behind it.
            objectReferences.ChainSelector(selector);
            return new BinaryFormatter { SurrogateSelector = objectReferences, Context = context };
        }

        /// <summary>
        /// Writes everything back when the application pauses or quits, after every other script.
        /// </summary>
        [DefaultExecutionOrder(int.MaxValue)]
        private class Saver : MonoBehaviour
        {
            private void OnApplicationPause(bool pauseStatus)
            {
                // Unity raises this with true when the app goes to the background and false when
                // it returns, so only the first case saves.
                if (pauseStatus)
                    SaveAll();
            }

            private void OnApplicationQuit()
            {
                SaveAll();
            }
        }
    }
}
