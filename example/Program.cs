// The host's part for the game's start, as a player meets it: it builds each scene's objects as Unity would
// load them, steps frames, presses Game_Start on the main menu and clicks through the first story, when it
// plays (a later run goes straight to the map).
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main()
    {
        AVG_v2 story = null;
        bool over = false;
        Scenes.TopSystemPrefab();
        SceneManager.sceneLoaded += (s, mode) =>
        {
            System.Console.WriteLine("scene: " + s.name);
            if (s.name == "MainMenu") Scenes.MainMenu()[0].PointDownMouse("Game_Start");
            if (s.name == "LoadingBarScene") Scenes.Loading();
            if (s.name == "AVG001")
            {
                story = Scenes.Story(StoryScriptImporter.ImportType.StaticString);
                story.scriptOver = () => over = true;
            }
        };
        // The first scene holds one object with TheFirstShow.
        new GameObject("TheFirstShow").AddComponent<TheFirstShow>();
        int shown = -1;
        bool ended = Host.StepUntil(() =>
        {
            if (story && !over && story.TextShower.Over && !story.Wait && story.LinezIndex != shown)
            {
                shown = story.LinezIndex;
                System.Console.WriteLine((story.TalkerNameShower.text.Length > 0 ? story.TalkerNameShower.text + ": " : "") + story.TextShower.OriginText);
                story.Click();
            }
            return SceneManager.GetActiveScene().name == "map";
        }, 60);
        return ended ? 0 : 1;
    }
}
