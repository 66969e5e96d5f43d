using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 24-27: panels, the Ads wrapper, timers and Singleton.</summary>
public class PartsTests : GameTest
{
    [Fact]
    public void TimersRunOnceAndLoopUntilRemoved()
    {
        Run("scene 0");
        var calls = new List<string>();
        MyUnityTools.ins.AddOnTimeCallBackOnce(0.5f, () => calls.Add("once"));
        MyUnityTools.ins.AddOnTimeCallBackLoop("loop", 2, () => calls.Add("loop"), true);
        Assert.Equal(new[] { "loop" }, calls);
        Run("wait 0.6");
        Assert.Equal(new[] { "loop", "once" }, calls);
        Run("scene 1", "wait 3.5");
        Assert.Equal(4, calls.Count);
        MyUnityTools.ins.RemoveOnTimeCallBack("loop");
        Run("wait 4");
        Assert.Equal(4, calls.Count);
    }

    [Fact]
    public void RepeatedTimerIdIsLogged()
    {
        MyUnityTools.ins.AddOnTimeCallBackLoop("a", 1, null);
        MyUnityTools.ins.AddOnTimeCallBackLoop("a", 1, null);
        Assert.Contains("事件Id重复eventId :a", Run());
    }
}
