using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Resets the game state before each test and captures what it logs.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Application.LoadLevel("test");
        GameSetting.GetInstance().playerConfiguration = new PlayerConfiguration();
        GameSetting.GetInstance().dailyTaskController = new DailyTaskController();
        GameSetting.GetInstance().weapons.ForEach(w => w.level = 0);
        LevelController.GetInstance().levelStack.Clear();
        LevelController.GetInstance().transmitObject = null;
        PlayerPrefs.SetInt("NoAds", 0);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string TakeLog()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }
}
