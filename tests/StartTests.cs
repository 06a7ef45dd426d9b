/*
 * Walks the start of the game: Program.Main from the first scene to the map, the splash, the
 * title, the menu buttons, scene changes through the loading page, and the escape menu. Press
 * holds a key for one step and releases it for another. LoadingScenes adds the top system prefab
 * and a sceneLoaded handler that builds the loading page whenever LoadingBarScene loads. The
 * handler stores the page in a one-slot array, so tests read page[0] only after that scene has
 * loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : EngineTest
{
    static void Press(string key)
    {
        Host.Key(key, true);
        Host.Step();
        Host.Key(key, false);
        Host.Step();
    }

    /// <summary>The prefab and the loading page, as the start registers and builds them.</summary>
    static LoadingPage[] LoadingScenes()
    {
        Scenes.TopSystemPrefab();
        var page = new LoadingPage[1];
        // The handler stays registered, so each later load of LoadingBarScene replaces page[0].
        SceneManager.sceneLoaded += (s, m) => { if (s.name == "LoadingBarScene") page[0] = Scenes.Loading(); };
        return page;
    }

    [Fact]
    public void TheStartGoesFromTheFirstSceneThroughTheFirstStoryToTheMap()
    {
        // A first run returns 0, ends on the map and sets first-avg-ok after the first story.
        Assert.Equal(0, Program.Main());
        Assert.Equal("map", SceneManager.GetActiveScene().name);
        Assert.True(f.boolBook["first-avg-ok"]);

        // A later run reads first-avg-ok back and goes from Game_Start straight to the map.
        Host.Reset();
        var loaded = new System.Collections.Generic.List<string>();
        SceneManager.sceneLoaded += (s, m) => loaded.Add(s.name);
        Assert.Equal(0, Program.Main());
        // With the flag read back, the second run goes from MainMenu through the loading scene to
        // the map, skipping the story.
        Assert.Equal(new[] { "MainMenu", "LoadingBarScene", "map" }, loaded);
    }

    [Fact]
    public void TheSplashHoldsFadesAndLoadsTheLoadingScene()
    {
        var img = Scenes.Add<Image>(null, "Splash");
        var turn = img.gameObject.AddComponent<SceneTurn>();
        turn.image = img;
        turn.min = Color.black;
        turn.max = Color.white;
        Host.Step();
        // The splash holds its min color for 3.9 seconds, then within 2 more it reaches its max
        // color and loads LoadingBarScene.
        Host.StepUntil(() => false, 3.9f);
        Assert.Equal(Color.black, img.color);
        Assert.True(Host.StepUntil(() => SceneManager.GetActiveScene().name == "LoadingBarScene", 2));
        Assert.Equal(Color.white, img.color);
    }

    [Fact]
    public void TheTitleOpensOnAnyKeyAtOnceLaterAndItsTreesTakeTurns()
    {
        Scenes.MainMenu();
        var press = Object.FindObjectOfType<PressAnyKey>();
        var trees = Object.FindObjectOfType<TitleTreeAnimation>();
        Host.Step();
        Assert.True(press.N.activeSelf);
        // Any key hides N and shows T; the trees then switch sprites, each turn within 3 seconds.
        Press("a");
        Assert.False(press.N.activeSelf);
        Assert.True(press.T.activeSelf);
        Assert.Equal("tree0", trees.image.sprite.name);
        Assert.True(Host.StepUntil(() => trees.Index == 1, 3));
        Assert.Equal("tree1", trees.image.sprite.name);
        Assert.True(Host.StepUntil(() => trees.Index == 0, 3));
        Assert.Equal("tree0", trees.image.sprite.name);

        // On the next start T is shown at once, with no key needed.
        Host.Reset();
        Scenes.MainMenu();
        press = Object.FindObjectOfType<PressAnyKey>();
        Host.Step();
        Assert.True(press.T.activeSelf);
    }

    [Fact]
    public void TheMenuButtonsLookAndAct()
    {
        var page = LoadingScenes();
        var buttons = Scenes.MainMenu();
        var start = buttons[0];
        Host.Step();
        // Hover shows the "on" sprite and Squ, leaving shows "exit", and Lock shows "lock".
        start.OnMouse(); Host.Step();
        Assert.Equal("on", start.GetComponent<Image>().sprite.name);
        Assert.True(start.Squ.activeSelf);
        start.ExitMouse(); Host.Step();
        Assert.Equal("exit", start.GetComponent<Image>().sprite.name);
        start.Lock = true; Host.Step();
        Assert.Equal("lock", start.GetComponent<Image>().sprite.name);
        // A locked press starts nothing, leaves first-avg-ok false and plays only the lock sound.
        start.PointDownMouse("Game_Start");
        Assert.False(f.boolBook["first-avg-ok"]);
        Assert.Equal("lock", GameObject.FindObjectsOfType<AudioSource>().Single().clip.name.Replace("(Clone)", ""));
        start.Lock = false;

        // The first unlocked start sets the flag, imports the story script and targets AVG001; the
        // next start targets the map.
        start.PointDownMouse("Game_Start");
        Assert.True(f.boolBook["first-avg-ok"]);
        Assert.StartsWith("背景圖片", StoryScriptImporter.data3);
        Assert.Equal("AVG001", LoadingPage.GoSceneTarget);
        start.PointDownMouse("Game_Start");
        Assert.Equal("map", LoadingPage.GoSceneTarget);
        // Gallery targets "game", Page targets "map", and Exit asks the host to quit.
        buttons[1].PointDownMouse("Gallery");
        Assert.Equal("game", LoadingPage.GoSceneTarget);
        buttons[2].PointDownMouse("Page");
        Assert.Equal("map", LoadingPage.GoSceneTarget);
        buttons[3].PointDownMouse("Exit");
        Assert.True(Host.quitRequested);

        var handle = Object.FindObjectOfType<MainMenuHandle>();
        handle.ToggleAbout();
        Assert.True(handle.About.activeSelf);
        handle.ToggleAbout();
        Assert.False(handle.About.activeSelf);
        Assert.Equal("v 1 . 02 . 03 beta", GameObject.Find("Version").GetComponent<Text>().text);
    }

    [Fact]
    public void SceneGoFadesOutLoadsThroughTheLoadingPageAndFadesIn()
    {
        var page = LoadingScenes();
        Scenes.Camera();
        BGM.StrongPlay("sound/BGM/town");
        Host.Step();
        // Go fades the BGM down and starts the fade-out, so after one step the black cover is
        // partly opaque.
        scene.Go("map");
        var top = TopSystem.TheTopSystem;
        Assert.Equal(AudioControl.State.Downing, BGM.nowState);
        Assert.Equal(TopSystem.TransitionsSceneState.TransitionsOut, top.aTransitionsSceneState);
        Host.Step();
        Assert.True(top.Black.color.a > 0 && top.Black.color.a < 1);
        // A second Go during the fade is what the test ends on: the scene finally reached is Page,
        // not map.
        scene.Go("Page");
        Assert.True(Host.StepUntil(() => SceneManager.GetActiveScene().name == "LoadingBarScene", 2));
        Assert.Equal(1, top.Black.color.a);
        // The loading page signals LoadingOver with the bar partly filled while the loading scene
        // is still active.
        Assert.True(Host.StepUntil(() => page[0].miyaya.parameters.ContainsKey("LoadingOver"), 2));
        Assert.True(page[0].aLoadingBar.Bar.fillAmount > 0);
        Assert.Equal("LoadingBarScene", SceneManager.GetActiveScene().name);
        Assert.True(Host.StepUntil(() => SceneManager.GetActiveScene().name == "Page", 5));
        // The black cover fades back to 0 after Page loads.
        Assert.True(Host.StepUntil(() => top.Black.color.a == 0, 2));
        Assert.True(top.DontTurnScene);
    }

    [Fact]
    public void TheLoadingPageWaitsItsTimeUnlessDebug()
    {
        foreach (bool debug in new[] { true, false })
        {
            Host.Reset();
            Setting.Debug = debug;
            var page = LoadingScenes();
            LoadingPage.GoSceneTarget = "map";
            SceneManager.LoadScene("LoadingBarScene");
            Host.StepUntil(() => SceneManager.GetActiveScene().name == "map", 10);
            // In debug mode the loading page reaches the map at about 1 second, and otherwise at
            // about 4 seconds.
            Assert.Equal(debug ? 1 : 4, Time.time, 0);
        }
    }

    [Fact]
    public void SceneJumpJumpsAfterItsTimeOrOnAnyKey()
    {
        var jump = Scenes.Add<SceneJump>(null, "Jump");
        jump.GoNextScene = "MainMenu";
        // With AfterTime 1 the jump happens at about 1 second.
        jump.AfterTime = 1;
        Host.StepUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 2);
        Assert.Equal(1, Time.time, 1);

        Host.Reset();
        jump = Scenes.Add<SceneJump>(null, "Jump");
        jump.GoNextScene = "MainMenu";
        Host.Step();
        // With no time set, any key jumps at once.
        Press("x");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapeOpensAndClosesTheMenuOnlyOnTheMap()
    {
        LoadingScenes();
        SceneManager.LoadScene("game");
        Host.Step();
        var top = TopSystem.TheTopSystem;
        Host.Step();
        // On the game scene escape leaves the menu canvas hidden.
        Press("escape");
        Assert.False(top.Canvas.activeSelf);

        SceneManager.LoadScene("map");
        Host.Step();
        // On the map escape opens it.
        Press("escape");
        Assert.True(top.Canvas.activeSelf);
        Assert.True(top.ESCOpen);
        // Character shows Skill and hides Exit, Option hides Skill, and Item shows Skill again.
        top.SwitchToSaveOrLoad();
        Assert.True(top.SaveLoadPanel.activeSelf);
        top.SwitchExitTitlePage();
        Assert.True(top.ExitPanel.activeSelf);
        top.SwitchCharacter();
        Assert.True(top.PanelCharacter.activeSelf && top.PanelSkill.activeSelf && !top.ExitPanel.activeSelf);
        top.SwitchOption();
        Assert.True(top.PanelOption.activeSelf && !top.PanelSkill.activeSelf);
        top.SwitchItem();
        Assert.True(top.PanelItem.activeSelf && top.PanelSkill.activeSelf);
        // A second escape clears ESCOpen at once, but the canvas hides only after its fade.
        Press("escape");
        Assert.False(top.ESCOpen);
        Assert.True(Host.StepUntil(() => !top.Canvas.activeSelf, 2));

        Scenes.Camera();
        // PlayBackgroundMusic loads the clip onto the BGM object, and ClearBackgroundMusic stops
        // it.
        top.PlayBackgroundMusic("sound/BGM/town");
        Assert.Equal("town", GameObject.Find("BGM").GetComponent<AudioSource>().clip.name);
        top.ClearBackgroundMusic();
        Assert.False(GameObject.Find("BGM").GetComponent<AudioSource>().isPlaying);
        Assert.False(top.CanvasScene.activeSelf);
        // GoPageChoose targets Page through the loading page and starts the black fade; GoMainMenu
        // then reaches MainMenu.
        top.GoPageChoose();
        Assert.Equal("Page", LoadingPage.GoSceneTarget);
        Host.Step();
        Assert.True(top.Black.gameObject.activeInHierarchy && top.Black.color.a > 0);
        Assert.True(Host.StepUntil(() => SceneManager.GetActiveScene().name == "Page", 10));
        top.GoMainMenu();
        Assert.True(Host.StepUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 10));
    }
}
