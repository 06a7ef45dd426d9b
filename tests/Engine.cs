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
        UnityEngine.Random.InitState(7);
        // The game's statics, as a new start of the program has them.
        Setting.SpeakSpeed = 0.5f;
        Setting.Debug = true;
        PressAnyKey.FirstEnterGame = true;
        f.InTimeSave = true;
        f.DebugMode = false;
        t.myTotal = 0;
        t.myTimeState = t.MyTimeState.Playing;
        StoryScriptImporter.data3 = string.Empty;
        sound.Volume_MultiplyType = 1;
        LoadingPage.GoSceneTarget = "MainMenu";
        Game.aSpecial = Game.Special.none;
        EnemyzSystem.EnemyTeam = null;
    }
    public void Dispose()
    {
        Host.Reset();
        File.Delete(PlayerPrefs.Path);
    }
}
