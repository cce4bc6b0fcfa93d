using MelreRen;
using UnityEngine;
using Xunit;

// The start: the project's hooks run from the boot and the in-game log captures what the scene logs.
public class BootTests
{
    [Fact]
    public void IngameLogCountsAWarningLoggedWhileTheSceneLoads()
    {
        TestHost.Boot(() => Debug.LogWarning("scene warning"));

        Assert.Equal(1, IngameLog.WarningCount);
        Assert.Equal("scene warning", IngameLog.s_collectedLogs.First.Value.logString);
    }
}
