using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine anew, with PlayerPrefs in a file of its own.</summary>
public abstract class EngineTest : System.IDisposable
{
    protected EngineTest()
    {
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
        Host.Reset();
    }
    public void Dispose()
    {
        Host.Reset();
        File.Delete(PlayerPrefs.Path);
    }
}
