// Stand-in for Easy Save 3 (ES3): keys kept in one BinaryFormatter file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Each call reads the whole file into a dictionary; Save adds or replaces one key and rewrites the
/// file.
/// </summary>
public static class ES3
{
    static string FilePath => Path.Combine(Application.persistentDataPath, "SaveFile.es3");

    static BinaryFormatter Formatter => new BinaryFormatter { SurrogateSelector = new UnityEngine.Object.ReferenceSelector() };

    static Dictionary<string, object> Read()
    {
        if (!File.Exists(FilePath)) return new Dictionary<string, object>();
        using (var stream = File.OpenRead(FilePath))
            return (Dictionary<string, object>)Formatter.Deserialize(stream);
    }

    public static bool KeyExists(string key) => Read().ContainsKey(key);

    public static T Load<T>(string key) =>
        Read().TryGetValue(key, out var value) ? (T)value : throw new KeyNotFoundException("Key \"" + key + "\" was not found in " + FilePath);

    public static T Load<T>(string key, T defaultValue) => Read().TryGetValue(key, out var value) ? (T)value : defaultValue;

    public static void Save<T>(string key, T value)
    {
        var data = Read();
        data[key] = value;
        var stream = new MemoryStream();
        Formatter.Serialize(stream, data);
        File.WriteAllBytes(FilePath, stream.ToArray());
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class ES3SerializableAttribute : Attribute { }
