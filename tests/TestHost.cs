using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the stand-in engine the way the example does, with a fresh data folder per test. `assets` registers the
// project's assets (settings, prefabs), which in Unity exist before the start-up hooks run.
public static class TestHost
{
    public static string DataPath { get; private set; }

    public static void Boot(Action buildScene = null, string dataPath = null, Action assets = null)
    {
        StandInEngine.Reset();
        DataPath = dataPath ?? Directory.CreateTempSubdirectory("melreren").FullName;
        assets?.Invoke();
        StandInEngine.Boot(DataPath, buildScene);
        StandInEngine.Step();
    }

    // A second start on the same data folder, as after the game was closed.
    public static void Reboot(Action buildScene = null, Action assets = null)
    {
        StandInEngine.Quit();
        Boot(buildScene, DataPath, assets);
    }

    // Sets a serialized field, as a scene or asset saved in Unity's editor would.
    public static T Set<T>(this T target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
        return target;
    }

    public static FieldInfo Field(object target, string field)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
            if (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo info)
                return info;
        throw new MissingFieldException(field);
    }
}
