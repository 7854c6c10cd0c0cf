using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example afresh on the title screen, with its own save folder, and fails
/// when a script threw or logged an error.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Debug.unityLogger.logEnabled = false;
        Host.Boot(saves);
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
        Assert.Empty(EngineHost.Errors);
    }

    protected static GameSaves Saves { get { return GameController.current.GetGameStatus().gameSaves; } }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    protected static string TextOf(string name) { return Find<Text>(name).text; }

    protected static void Click(string name, int index = 0)
    {
        Assert.True(EngineHost.Click(name, index), name + " took no click");
        EngineHost.Frame();
    }

    protected static void ToMenus()
    {
        Click("PlayButton_TitleScreen");
        EngineHost.Run(0.2f);
    }

    protected static void ToRun()
    {
        ToMenus();
        Click("PlayButton_Upgrade");
        EngineHost.Run(0.2f);
    }

    protected static PlayerControllerGeneric Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerGeneric>(); } }
}

public static class SavedGame
{
    /// <summary>What the save file holds now.</summary>
    public static GameSaves Read() { return new SaveController().LoadData<GameSaves>(SaveController.gamePropertiesFilename, SaveController.gameSavePath); }
}
