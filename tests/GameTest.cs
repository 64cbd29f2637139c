using System;
using System.IO;
using Xunit;

// The engine stand-in and the prefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test keeps its own prefs file.</summary>
public abstract class GameTest : IDisposable
{
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }
}
