/*
 * Drives the TalkBox dialogue stack through scripts written with ＝-separated fields: the Director
 * for actors, background and fades, LimitText for typing, ChooseMenu for branches and OldLogManger
 * for history. Build wires every reference by hand, then either lets TalkBoxSetter load the
 * default shop talk or hands the box a TextAsset, and steps one frame so the first line shows.
 * Press sends a key down and then up on separate frames. Shown reads the original line with
 * trailing whitespace trimmed, whatever the typing progress.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TalkTests : EngineTest
{
    /// <summary>
    /// These fields are set by Build, which each test calls first.
    /// </summary>
    TalkBox box;
    Director director;
    ChooseMenu menu;
    OldLogManger log;

    /// <summary>The dialogue scene: a TalkBox with its Director, LimitText, ChooseMenu and OldLogManger.
    /// With no script of its own, TalkBoxSetter loads talkData/&lt;WantImportTalkBoxData&gt;.</summary>
    void Build(string script = null)
    {
        Scenes.Camera();
        var canvas = new GameObject("Canvas");
        director = Scenes.Add<Director>(canvas, "Director");
        director.LeftOut = Scenes.Child(canvas, "LeftOut").transform;
        director.LeftIn = Scenes.Child(canvas, "LeftIn").transform;
        // LeftIn sits at x 200, the position the shop test waits for the left actor to reach.
        director.LeftIn.position = new Vector3(200, 0, 0);
        // All other positions share one transform, since only the left actor's position is
        // asserted.
        director.RightOut = director.RightIn = director.Middle = director.MiddleUp = Scenes.Child(canvas, "Right").transform;
        Actor Actor(string name, out Image img)
        {
            img = Scenes.Add<Image>(canvas, name);
            var a = img.gameObject.AddComponent<Actor>();
            a.aImage = img;
            return a;
        }
        director.LeftActor = Actor("Left", out director.LeftImage);
        director.RightActor = Actor("Right", out director.RightImage);
        director.MiddleActor = Actor("Middle", out director.MiddleImage);
        director.VisibleColor = Color.white;
        director.HalfVisibleColor = new Color(1, 1, 1, 0.5f);
        director.HideColor = Color.clear;
        director.Background = Scenes.Add<Image>(canvas, "Background");
        var cover = Scenes.Add<Image>(canvas, "Cover");
        director.aSceneTurn = cover.gameObject.AddComponent<SceneTurn>();
        director.aSceneTurn.image = cover;
        // The cover fades toward black at speed 2; the background test waits for it to return to
        // State.Min with zero alpha.
        director.aSceneTurn.max = Color.black;
        director.aSceneTurn.Speed = 2;
        director.aSceneTurn.enabled = false;

        box = Scenes.Add<TalkBox>(canvas, "TalkBox");
        var shower = Scenes.Add<Text>(box.gameObject, "Text");
        box.aLimitText = shower.gameObject.AddComponent<LimitText>();
        box.aLimitText.Shower = shower;
        box.TalkerName = Scenes.Add<Text>(box.gameObject, "Name");
        box.TalkOverTip = Scenes.Child(box.gameObject, "Tip");
        box.TalkText = shower.gameObject;
        box.aDirector = director;
        director.aTalkbox = box;
        box.EndOff = true;

        log = Scenes.Add<OldLogManger>(canvas, "Log");
        log.aTalkBox = box;
        log.Arrow = Scenes.Add<Image>(log.gameObject, "Arrow");
        log.OldTalkBoxGameObject = Scenes.Child(canvas, "OldTalk");
        log.OldName = Scenes.Add<Text>(log.OldTalkBoxGameObject, "OldName");
        log.OldContent = Scenes.Add<Text>(log.OldTalkBoxGameObject, "OldContent");
        box.aOldLogManger = log;

        menu = Scenes.Add<ChooseMenu>(canvas, "Choose");
        // Three buttons, each with a CanvasGroup and a Text; the menu starts hidden until a choice
        // line shows it.
        menu.Buttonz = new Button[3];
        menu.Textz = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            menu.Buttonz[i] = Scenes.Add<Button>(menu.gameObject, "Button" + i);
            menu.Buttonz[i].gameObject.AddComponent<CanvasGroup>();
            menu.Textz[i] = Scenes.Add<Text>(menu.Buttonz[i].gameObject, "Text");
        }
        menu.aTalkBox = box;
        menu.gameObject.SetActive(false);
        box.aChooseMenu = menu;

        if (script == null) box.gameObject.AddComponent<TalkBoxSetter>().aTalkBox = box;
        else box.StoryScript = new TextAsset(script);
        Host.Step();
    }

    static void Press(string key)
    {
        // Down and up each get their own step, so the press and the release land on different
        // frames.
        Host.Key(key, true);
        Host.Step();
        Host.Key(key, false);
        Host.Step();
    }
    string Shown { get { return box.aLimitText.OriginText.TrimEnd(); } }

    [Fact]
    public void TheShopTalkShowsItsSpeakerActorAndBackgroundThenClosesAfterTheLastLine()
    {
        Build();
        Assert.Equal("老闆", box.TalkerName.text);
        Assert.Equal("歡迎光臨！今天要買點什麼？", Shown);
        Assert.Equal("shop", director.Background.sprite.name);
        Assert.Equal("shopkeeper", director.LeftImage.sprite.name);
        Assert.True(director.letLeftIn && director.letLeftTalk);
        Assert.True(Host.StepUntil(() => director.LeftActor.transform.position.x > 199, 3));
        // The first space completes the typed line and the second reaches the choice menu.
        Press("space");
        Assert.Equal("歡迎光臨！今天要買點什麼？", box.aLimitText.Shower.text.TrimEnd());
        Press("space");
        Assert.True(menu.gameObject.activeSelf);
        // Only active buttons are read, so two of the three slots carry options here.
        Assert.Equal(new[] { "看看商品", "只是路過" }, menu.Buttonz.Where(b => b.gameObject.activeSelf).Select((b, i) => menu.Textz[i].text));
        menu.OnClick(0);
        // After a choice the box stays locked until its transition ends, within five seconds.
        Assert.True(Host.StepUntil(() => !box.LockNext, 5));
        Assert.Equal("慢慢挑，都是好貨。", Shown);
        // Each line takes two presses: one finishes typing, the next advances.
        Press("space"); Press("space");
        Assert.Equal("謝謝光臨！", Shown);
        Press("space"); Press("space");
        Assert.False(box.gameObject.activeSelf);
        Assert.False(director.gameObject.activeSelf);
    }

    [Fact]
    public void TheChosenBranchPlaysTheOtherIsSkippedAndTheLogPagesBack()
    {
        Build("＝名＝甲\n要哪一個？\n＝遊戲＝選項＝2＝左＝右\n＝遊戲＝選項起點＝0\n選了左\n＝遊戲＝選項終點＝0\n＝遊戲＝選項起點＝1\n選了右\n＝遊戲＝選項終點＝1\n＝遊戲＝選項關閉＝0\n結束");
        // The first call and a step finish the question; the next call reaches the choice line and
        // locks, and a further call leaves it locked.
        box.CheckNoLockAndGoToNextTalk();
        Host.Step();
        box.CheckNoLockAndGoToNextTalk();
        Assert.True(box.LockNext);
        box.CheckNoLockAndGoToNextTalk();
        Assert.True(box.LockNext);
        // The first click wins: the later OnClick(0) leaves PlayerChoosed at 1.
        menu.OnClick(1);
        menu.OnClick(0);
        Assert.Equal(1, menu.PlayerChoosed);
        Assert.True(Host.StepUntil(() => !box.LockNext, 5));
        // Option 1's branch plays while option 0's branch is skipped, and the menu closes.
        Assert.Equal("選了右", Shown);
        Assert.False(menu.gameObject.activeSelf);
        box.aLimitText.ShowFullText(); Host.Step();
        box.CheckNoLockAndGoToNextTalk();
        Assert.Equal("結束", Shown);
        // Each Back shows one earlier entry and hides the live box; the skipped branch never
        // enters the log, so two steps back reach the question, and Cancel restores the live box.
        log.Back();
        Assert.Equal("選了右", log.OldContent.text.TrimEnd());
        log.Back();
        Assert.Equal("要哪一個？", log.OldContent.text.TrimEnd());
        Assert.Equal("甲", log.OldName.text);
        Assert.False(box.gameObject.activeSelf);
        log.Cancel();
        Assert.True(box.gameObject.activeSelf);
        Assert.False(log.OldTalkBoxGameObject.activeSelf);
    }

    [Fact]
    public void ALaterBackgroundChangesUnderTheFadeAndTheTalkGoesOn()
    {
        // The first background switch applies at load; the second locks the box while the fade
        // covers the change.
        Build("＝遊戲＝背景切換＝town\n第一幕\n＝遊戲＝背景切換＝shop\n第二幕");
        Assert.Equal("town", director.Background.sprite.name);
        box.aLimitText.ShowFullText(); Host.Step();
        box.CheckNoLockAndGoToNextTalk();
        Assert.True(box.LockNext);
        // Still town while locked: the swap happens only under the cover.
        Assert.Equal("town", director.Background.sprite.name);
        Assert.True(Host.StepUntil(() => !box.LockNext, 3));
        Assert.Equal("shop", director.Background.sprite.name);
        Assert.Equal("第二幕", Shown);
        Assert.True(Host.StepUntil(() => director.aSceneTurn.aState == SceneTurn.State.Min, 3));
        Assert.Equal(0, director.aSceneTurn.image.color.a);
    }

    [Fact]
    public void ARoleLineWithTooFewFieldsIsDroppedAndMusicSwitches()
    {
        // The role line carries only one field after its tag and is dropped, leaving two entries
        // in Talkz.
        Build("＝角色＝image/actor/shopkeeper\n＝遊戲＝背景音樂切換＝sound/BGM/town\n你好");
        Assert.Equal(2, box.Talkz.Count);
        Assert.Equal("你好", Shown);
        // A GameObject named BGM holds the switched clip.
        Assert.Equal("town", GameObject.Find("BGM").GetComponent<AudioSource>().clip.name);
    }
}
