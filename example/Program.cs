// The host's part for the game's start: it builds each scene's objects, as Unity would load them, and steps frames.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main()
    {
        SceneManager.sceneLoaded += (s, mode) => System.Console.WriteLine("scene: " + s.name);
        // The first scene holds one object with TheFirstShow.
        new GameObject("TheFirstShow").AddComponent<TheFirstShow>();
        bool ok = Host.StepUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 10);
        return ok ? 0 : 1;
    }
}
