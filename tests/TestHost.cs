using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the stand-in engine the way the example does, with a fresh data folder per test.
public static class TestHost
{
    public static string DataPath { get; private set; }

    public static void Boot(Action buildScene = null, string dataPath = null)
    {
        StandInEngine.Reset();
        DataPath = dataPath ?? Directory.CreateTempSubdirectory("melreren").FullName;
        StandInEngine.Boot(DataPath, buildScene);
        StandInEngine.Step();
    }

    // A second start on the same data folder, as after the game was closed.
    public static void Reboot(Action buildScene = null)
    {
        StandInEngine.Quit();
        Boot(buildScene, DataPath);
    }
}
