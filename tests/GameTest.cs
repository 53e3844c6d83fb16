using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own PlayerPrefs file and a fresh engine, and starts the game through the
/// example's scenes and commands, as a person would.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "vr-shooter-test-" + Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        EngineHost.Reset();
        FPSPlayer.reviveCounter = 0;
        MyAudioSettings.soundEffects = 1;
        MyAudioSettings.background = 1;
        GUIEvents.GamepadOn = true;
        instructionManager.showInstruction = true;
        IndicatorDistance.isShowingMap = false;
    }

    public void Dispose() { File.Delete(prefs); }

    /// <summary>Saves prefs before the game starts, as an earlier run would have.</summary>
    protected static void Saved(string key, object value)
    {
        if (value is int) PlayerPrefs.SetInt(key, (int)value);
        else if (value is float) PlayerPrefs.SetFloat(key, (float)value);
        else PlayerPrefs.SetString(key, (string)value);
        PlayerPrefs.Save();
    }

    protected static void Start(int buildIndex, bool demo = false) { Scenes.Start(buildIndex, demo); }

    /// <summary>A level past its intro and stand-up, in Playing.</summary>
    protected static void Play(int buildIndex = 2)
    {
        Start(buildIndex);
        Run(0.1f);
        Do("click GameStart GameStartManger standupEnded");
        Run(0.5f);
    }

    protected static string Do(string command)
    {
        string answer = Commands.Execute(command);
        Assert.False(answer.StartsWith("error"), command + ": " + answer);
        return answer;
    }

    protected static void Run(float seconds) { EngineHost.Run(seconds, Commands.Step); }
    protected static void Frames(int n) { for (int i = 0; i < n; i++) EngineHost.Frame(Commands.Step); }

    protected static GameObject Obj(string name) { return EngineHost.FindAny(name); }
    protected static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
    protected static bool Active(string name) { return Obj(name) != null && Obj(name).activeInHierarchy; }
    protected static bool Logged(string line) { return EngineHost.Logs.Contains(line); }
    protected static GameStatus Status { get { return LevelControl.instance.currentGameStatus; } }
    protected static FPSPlayer Player { get { return GameReferences.instance.fpsPlayer; } }
}
