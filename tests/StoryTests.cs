/*
 * Plays short scripts through the AVG_v2 story player and checks what each step shows: the talker
 * name, typed text, actors, background, waits, skip and the end callback. Play builds the story
 * scene from a string script and steps one frame, so each test starts with the first line already
 * loaded. Host.Step and Host.StepUntil advance frames and time, so the tests interleave Click
 * calls with steps to let typing or waits finish.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests : EngineTest
{
    /// <summary>
    /// The script is assigned after Scenes.Story returns and is only asserted on after one
    /// Host.Step, so callers see the first line already processed.
    /// </summary>
    static AVG_v2 Play(string script)
    {
        var avg = Scenes.Story(StoryScriptImporter.ImportType.String);
        avg.GetComponent<StoryScriptImporter>().data2 = script;
        Host.Step();
        return avg;
    }

    [Fact]
    public void TheStoryTypesItsLinesAndRunsItsCommandsToTheEnd()
    {
        bool over = false;
        var avg = Play("甲［左進場\n甲［說話\n你好，旅人\n背景圖片［背景/town\n乙［右進場\n乙［反方向\n一起說話\n一起走吧");
        avg.scriptOver = () => over = true;
        Assert.Equal("甲", avg.TalkerNameShower.text);
        Assert.True(avg.Actorz[0].animator.GetCurrentAnimatorStateInfo(0).IsName("Admission"));
        // After 0.2 seconds only two characters have been typed, and the next click completes the
        // line rather than moving past it.
        Host.Step(0.2f);
        Assert.Equal("你好", avg.TextShower.Shower.text);
        avg.Click();
        Host.Step();
        Assert.Equal("你好，旅人", avg.TextShower.Shower.text);
        // This single click is followed at once by asserts on the background, the second actor,
        // the flip and the joint talk, so every command line up to the next text line has run by
        // then.
        avg.Click();
        Assert.Equal("town", avg.BackgroundImage.sprite.name);
        Assert.Equal("乙", avg.Actorz[2].name);
        Assert.True(avg.Actorz[2].Flippable.horizontal);
        // The three actor slots are joined with 、, and the slot no script line named reads as ?.
        Assert.Equal("甲、?、乙", avg.TalkerNameShower.text);
        Assert.True(avg.Actorz.All(a => a.Talking));
        // Two more clicks are needed to pass the final line before scriptOver sets the flag.
        avg.Click();
        avg.Click();
        Assert.True(over);
    }

    [Theory]
    [InlineData(StoryScriptImporter.ImportType.TextAsset)]
    [InlineData(StoryScriptImporter.ImportType.String)]
    [InlineData(StoryScriptImporter.ImportType.StaticString)]
    public void EachImportTypeHandsItsScriptToThePlayer(StoryScriptImporter.ImportType type)
    {
        var avg = Scenes.Story(type);
        var importer = avg.GetComponent<StoryScriptImporter>();
        // Each of the three sources holds a different line, so the text shown proves which source
        // the chosen ImportType read.
        importer.data = new TextAsset("甲［說話\n從文字資源");
        importer.data2 = "甲［說話\n從字串";
        // data3 is static and so outlives this test; the editor test clears it before use.
        StoryScriptImporter.data3 = "甲［說話\n從靜態字串";
        Host.Step();
        avg.TextShower.ShowFullText();
        Host.Step();
        string expected = type == StoryScriptImporter.ImportType.TextAsset ? "從文字資源" : type == StoryScriptImporter.ImportType.String ? "從字串" : "從靜態字串";
        Assert.Equal(expected, avg.TextShower.Shower.text);
    }

    [Fact]
    public void AWaitBlocksClicksThenAdvancesByItself()
    {
        // The one-second wait ignores Click, keeping the index at 0, and clears by itself within
        // two seconds before the next line types.
        var avg = Play("等待［1［秒\n醒來了");
        Assert.True(avg.Wait);
        avg.Click();
        Assert.Equal(0, avg.LinezIndex);
        Host.StepUntil(() => !avg.Wait, 2);
        Assert.Equal(1, avg.LinezIndex);
        Host.Step(1);
        Assert.Equal("醒來了", avg.TextShower.Shower.text);
    }

    [Fact]
    public void NumbersInTheScriptReadTheSameOnACommaLocale()
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so 1.5 and 0.5 parsed with the current culture would
        // be misread; the finally block restores the previous culture for the other tests.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var avg = Play("一\n設定文字出現速度倍率［1.5\n等待［0.5［秒\n好");
            avg.TextShower.ShowFullText();
            avg.Click();
            // The typing speed is the setting's base speed times the 1.5 factor; a base of 10
            // gives 15.
            Assert.Equal(Setting.GetSpeakSpeed() * 1.5f, avg.TextShower.ShowOneTextPerSecond);
            Assert.True(Host.StepUntil(() => !avg.Wait, 1));
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void AMoveWaitLetsItsLineFinishThenGoesOnLineByLine()
    {
        // The move wait holds the index at 0 and blocks the script until the entrance finishes,
        // within one second.
        var avg = Play("甲［左進場［等待移動\n你好\n再見");
        Assert.Equal(0, avg.LinezIndex);
        Assert.True(avg.Wait);
        Assert.True(Host.StepUntil(() => !avg.Wait, 1));
        Assert.Equal(1, avg.LinezIndex);
        Host.Step(1);
        Assert.Equal("你好", avg.TextShower.Shower.text);
    }

    [Fact]
    public void SkipKeepsAdvancingOnItsCycle()
    {
        var avg = Play("一\n二\n三\n四");
        // Skip advances with no clicks, so reaching index 3 within three seconds shows it keeps
        // cycling through the four lines.
        avg.ToggleSkip();
        Host.StepUntil(() => avg.LinezIndex >= 3, 3);
        Assert.Equal(3, avg.LinezIndex);
    }

    [Fact]
    public void ANameThatMatchesNoActorStillShowsAndHighlightsNobody()
    {
        // 丙 has no actor on stage, so the name is still shown but no actor is marked Talking.
        var avg = Play("甲［左進場\n丙［說話\n誰？");
        Assert.Equal("丙", avg.TalkerNameShower.text);
        Assert.DoesNotContain(avg.Actorz, a => a.Talking);
    }

    [Fact]
    public void TheEditorReplaysItsScriptAndTheDebugLogShowsNewestFirst()
    {
        // Clearing the static script keeps a script left by an earlier test from playing when the
        // scene loads.
        StoryScriptImporter.data3 = "";
        // The handler adds the story player, debug log and editor each time a scene loads, here
        // AVG001.
        SceneManager.sceneLoaded += (s, m) =>
        {
            var avg = Scenes.Story(StoryScriptImporter.ImportType.StaticString);
            avg.gameObject.AddComponent<AVG_v2Debug>().logger = Scenes.Add<InputField>(null, "Log");
            avg.gameObject.AddComponent<AVG_v2Editor>().Editor = Scenes.Add<InputField>(null, "Editor");
        };
        SceneManager.LoadScene("AVG001");
        Host.Step();
        var editor = Object.FindObjectOfType<AVG_v2Editor>();
        editor.Editor.text = "甲［說話\n第一句";
        editor.RunStory();
        Host.Step();
        Host.Step();
        var debug = Object.FindObjectOfType<AVG_v2Debug>();
        Assert.StartsWith("第一句", debug.logger.text);
        // Newest first: the text line, logged after the command line, appears before it.
        Assert.True(debug.logger.text.IndexOf("第一句") < debug.logger.text.IndexOf("甲［說話"));
        Assert.Equal("甲", Object.FindObjectOfType<AVG_v2>().TalkerNameShower.text);
        // RunStory leaves the editor's text as the user typed it.
        Assert.Equal("甲［說話\n第一句", Object.FindObjectOfType<AVG_v2Editor>().Editor.text);
    }
}
