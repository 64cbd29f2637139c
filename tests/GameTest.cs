using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the prefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test keeps its own prefs file and starts as a new start of the game would.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    static GameTest()
    {
        Scenes.Register();
    }

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        I18n.changeLanguage("en");
        typeof(LevelChanger).GetField("cur", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }

    protected static string Run(params string[] commands)
    {
        return string.Join("\n", Array.ConvertAll(commands, Program.Run));
    }

    protected static string Show()
    {
        return Program.Run("show");
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
