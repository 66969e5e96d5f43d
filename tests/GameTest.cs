using System;
using System.Collections.Generic;
using System.IO;
using TJ.DevKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared world, prefs and game state, with the channel's ads on, and
/// drives the host as a player would; it fails if any script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Engine.Reset();
        GlobalVariable.reset();
        GlobalVariable.currentLevel = 1;
        TJApp.channel = "";
        TJCfg.adOpen = true;
        TJAds.tags = new List<TJAds.Tag> { TJAds.Tag.channel };
        Console.SetOut(output);
    }

    int printed;

    /// <summary>Runs host commands; returns what was printed since the last run.</summary>
    protected string Run(params string[] commands)
    {
        foreach (var command in commands) Host.Run(command);
        var text = output.ToString().Substring(printed);
        printed += text.Length;
        return text;
    }

    protected static void NoAds()
    {
        TJAds.tags.Clear();
        TJCfg.adOpen = false;
    }

    protected static GameObject Find(string name) { return Host.Find(name); }
    protected static bool Shown(string name) { return Find(name).activeInHierarchy; }
    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", output.ToString());
    }
}
