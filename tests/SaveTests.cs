/*
 * Checks that player settings, values written through f, the byte converter and the launch counter
 * survive a simulated restart. Each test builds objects on EngineTest's Host and steps frames. It
 * then calls Host.Quit or Host.Reset to end one run and start the next, so a value written before
 * the reset must be read back after it. BuildSetting is the shared fixture: it assigns every bar
 * and toggle before the first step, so the Setting component's first frame sees a complete panel.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests : EngineTest
{
    /// <summary>The settings panel: its bars (each with a UIBar) and toggles.</summary>
    static Setting BuildSetting()
    {
        var panel = new GameObject("Setting");
        // Each bar gets a UIBar whose Bar is a child image named Fill, so the bar's value has a
        // fill to drive.
        Scrollbar Bar(string name)
        {
            var bar = Scenes.Add<Scrollbar>(panel, name);
            bar.gameObject.AddComponent<UIBar>().Bar = Scenes.Add<Image>(bar.gameObject, "Fill");
            return bar;
        }
        var setting = panel.AddComponent<Setting>();
        setting.TotalSoundBar = Bar("Total");
        setting.QuBar = Bar("Quality");
        setting.TPFSBar = Bar("FPS");
        setting.BGMBar = Bar("BGM");
        setting.SEBar = Bar("SE");
        setting.SpeedSpeedBar = Bar("Speed");
        setting.FullScreenToggle = Scenes.Add<Toggle>(panel, "Full");
        setting.FPSSyncToggle = Scenes.Add<Toggle>(panel, "Sync");
        setting.AAToggle = Scenes.Add<Toggle>(panel, "AA");
        // The step comes only after every field is assigned, so the first frame never runs against
        // a half-built panel.
        Host.Step();
        return setting;
    }

    [Fact]
    public void SettingsWriteDefaultsOnTheFirstRunAndLoadWhatWasSavedOnTheNext()
    {
        // First run: the open count is 1, the defaults are speed bar 0.5 and BGM 1, SE_Volume has
        // already been written as 1, the frame rate target is 80, vSync is off and the frame-rate
        // bar is usable.
        var s = BuildSetting();
        Assert.Equal(1, s.OpenSettingCount);
        Assert.Equal(0.5f, s.SpeedSpeedBar.value);
        Assert.Equal(1, s.BGMBar.value);
        Assert.Equal(1, f.LoadFloat("SE_Volume"));
        Assert.Equal(80, Application.targetFrameRate);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.True(s.TPFSBar.interactable);

        // Each Set value is paired with its Save call; the second half of the test expects every
        // one of these to come back after the reset.
        s.SetBGMVolume = 0.3f; s.SaveBGMVolume();
        s.SetSEVolume = 0.2f; s.SaveSEVolume();
        s.SetTotalSound = 0.6f; s.SaveTotalSound();
        Assert.Equal(0.6f, AudioListener.volume);
        s.SetSpeakSpeed = 0.8f; s.SaveSpeadSpeed();
        // Quality bar value 1 gives quality level 5.
        s.Qu = 1; s.SaveQu();
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        // TFPS 1 is the top of the frame-rate bar; the next run turns it into 150 frames per
        // second, matching FPS_01_ConvertTo_Int(1).
        s.TFPS = 1; s.SaveTPFS();
        // Turning sync on makes the frame-rate bar non-interactable, since the frame rate no
        // longer applies.
        s.UseSyn(true);
        Assert.False(s.TPFSBar.interactable);
        s.AA(true);
        Assert.Equal(2, QualitySettings.antiAliasing);
        Host.Quit();

        // vSyncCount is put back to 0 by hand, so the later check for 1 proves the saved sync
        // toggle was applied again on load.
        Host.Reset();
        QualitySettings.vSyncCount = 0;
        s = BuildSetting();
        Assert.Equal(2, s.OpenSettingCount);
        Assert.Equal(0.3f, s.BGMBar.value);
        Assert.Equal(0.2f, s.SEBar.value);
        Assert.Equal(0.6f, s.TotalSoundBar.value);
        Assert.Equal(0.8f, s.SpeedSpeedBar.value);
        Assert.Equal(1, s.QuBar.value);
        Assert.Equal(1, s.TPFSBar.value);
        Assert.True(s.FPSSyncToggle.isOn && s.AAToggle.isOn);
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.False(s.TPFSBar.interactable);
        // The saved frame rate is still applied as the target even though sync is on.
        Assert.Equal(150, Application.targetFrameRate);
    }

    [Fact]
    public void FullScreenUsesTheLastResolutionAndWindowedTheRememberedSize()
    {
        var s = BuildSetting();
        // Going windowed takes effect on the next step and restores the remembered 1280x720.
        s.ToggleFullScreen(false);
        Host.Step();
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
        // The full-screen flag is written under "Screen.fullScreen" at once, but the 1920x1080
        // size only shows after a step.
        s.ToggleFullScreen(true);
        Assert.True(Screen.fullScreen);
        Assert.True(f.LoadBool("Screen.fullScreen"));
        Host.Step();
        Assert.Equal(1920, Screen.width);
        Assert.Equal(1080, Screen.height);
        s.ToggleFullScreen(false);
        Host.Step();
        Assert.False(Screen.fullScreen);
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
    }

    [Fact]
    public void TheFrameRateAndSpeechSpeedMapsHoldAtTheirEnds()
    {
        var s = BuildSetting();
        // The frame-rate map is linear at its ends: 0 maps to 10 fps and 1 maps to 150 fps, and
        // the inverse gives 0 and 1 back.
        Assert.Equal(10, s.FPS_01_ConvertTo_Int(0));
        Assert.Equal(150, s.FPS_01_ConvertTo_Int(1));
        Assert.Equal(0, s.FPS_Int_ConvertTo_01(10));
        Assert.Equal(1, s.FPS_Int_ConvertTo_01(150));
        // SpeakSpeed is static, so it is shared by every Setting. At 0 the two getters differ (0
        // and 1); at 1 both give 20.
        Setting.SpeakSpeed = 0;
        Assert.Equal(0, Setting.GetSpeakSpeed());
        Assert.Equal(1, Setting.GetSpeakSpeedSecondType());
        Setting.SpeakSpeed = 1;
        Assert.Equal(20, Setting.GetSpeakSpeed());
        Assert.Equal(20, Setting.GetSpeakSpeedSecondType());
    }

    [Fact]
    public void TheSpeedSampleTypesAndStartsOver()
    {
        var shower = Scenes.Add<Text>(null, "Sample").gameObject.AddComponent<TalkSpeedShower>();
        shower.Shower = shower.GetComponent<Text>();
        Host.Step();
        // The sample types out all of NowTalk within 3 seconds, clears itself, then starts typing
        // again within 1 second.
        Assert.True(Host.StepUntil(() => shower.Shower.text == shower.NowTalk, 3));
        Assert.True(Host.StepUntil(() => shower.Shower.text.Length == 0, 3));
        Assert.True(Host.StepUntil(() => shower.Shower.text.Length > 0, 1));
    }

    [Fact]
    public void SavesAreReadBackByTheNextStart()
    {
        // A key that was never saved reads as missing, with 0 for an int and an empty string for
        // text.
        Assert.False(f.isExit("hp"));
        Assert.Equal(0, f.LoadInt("hp"));
        Assert.Equal("", f.LoadString("who"));
        f.SaveInt("hp", 7);
        f.SaveBool("open", true);
        f.SaveFloat("speed", 1.5f);
        f.SaveString("who", "莉莉");
        f.SaveData("pos", new f.TransformAndRotation { x = 1, y = 2, GameObjectName = "p" });
        Assert.True(f.isExit("hp"));
        // Writes through the intBook, floatBook and stringBook indexers must also survive the
        // reset, not only the Save calls.
        f.intBook["gold"] = 30;
        f.floatBook["rate"] = 0.5f;
        f.stringBook["town"] = "北";

        Host.Reset();
        Assert.Equal(7, f.LoadInt("hp"));
        Assert.True(f.LoadBool("open"));
        Assert.True(f.boolBook["open"]);
        Assert.Equal(1.5f, f.LoadFloat("speed"));
        Assert.Equal("莉莉", f.LoadString("who"));
        Assert.Equal(30, f.intBook["gold"]);
        Assert.Equal(0.5f, f.floatBook["rate"]);
        Assert.Equal("北", f.stringBook["town"]);
        // LoadData returns the saved object; To applies its name and its x and y to a GameObject,
        // and the unset z stays 0.
        var pos = f.LoadData<f.TransformAndRotation>("pos");
        Assert.Equal(2, pos.y);
        var go = new GameObject("x");
        pos.To(go);
        Assert.Equal("p", go.name);
        Assert.Equal(new Vector3(1, 2, 0), go.transform.position);
        // rz holds the quaternion's z component, not an Euler angle: a 90 degree turn about z
        // gives about 0.707, not 90.
        go.transform.rotation = Quaternion.Euler(0, 0, 90);
        var from = new f.TransformAndRotation();
        from.From(go);
        Assert.Equal(go.transform.rotation.z, from.rz);

        // DeleteByName removes one key; DeleteAll then removes the rest, including "who".
        f.DeleteByName("hp");
        Assert.False(f.isExit("hp"));
        f.DeleteAll();
        Assert.False(f.isExit("who"));
    }

    [Fact]
    public void WithInTimeSaveOffValuesWaitForHandSaveAndDebugModeCounts()
    {
        // With InTimeSave off, SaveInt is lost on reset; only after HandSave does the value reach
        // the next run.
        f.InTimeSave = false;
        f.SaveInt("coins", 3);
        Host.Reset();
        Assert.False(f.isExit("coins"));
        f.SaveInt("coins", 3);
        f.HandSave();
        Host.Reset();
        Assert.Equal(3, f.LoadInt("coins"));

        // Two writes and one read happen here, yet each counter is expected to rise by exactly
        // one.
        f.DebugMode = true;
        int saves = f.SaveCount, loads = f.LoadCount;
        f.SaveBool("a", true);
        f.LoadBool("a");
        f.boolBook["a"] = false;
        Assert.Equal(saves + 1, f.SaveCount);
        Assert.Equal(loads + 1, f.LoadCount);
    }

    [Fact]
    public void DataConvertRoundTripsStringsAndObjects()
    {
        // Both testa modes must round-trip the text, and Data is the UTF-8 encoding, so its length
        // is the UTF-8 byte count.
        foreach (int testa in new[] { 1, 2 })
        {
            var tester = new GameObject("Tester").AddComponent<Test.DataConvertTester>();
            tester.testa = testa;
            tester.TestSource = "HAHAHA 大色狼";
            Host.Step();
            Assert.Equal("HAHAHA 大色狼", tester.OutData);
            Assert.Equal(System.Text.Encoding.UTF8.GetByteCount("HAHAHA 大色狼"), tester.Data.Length);
        }
        var t = new Test.DataConvertTester.test { d = "甲" };
        // Objects round-trip through DataToBytes and BytesToData; they are compared by their
        // ToString text.
        Assert.Equal(t.ToString(), DataConvert.BytesToData<Test.DataConvertTester.test>(DataConvert.DataToBytes(t)).ToString());
        Assert.Empty(DataConvert.StringToBytes(null));
    }

    [Fact]
    public void SaveBoxCountsLaunchesPlayTimeAndTheLongestGapAcrossRuns()
    {
        // On the first launch PlayedOne is set, the launch count is 1 and the longest gap is zero.
        var box = new GameObject("Save").AddComponent<SaveBox1>();
        Host.Step();
        Assert.True(box.PlayedOne);
        Assert.Equal(1, box.OpenGameCount);
        Assert.Equal("00:00:00", box.MaxPlayDateDelta);
        // The value set on t.myTotal before quitting comes back as PlayeingTime in the next run,
        // and quitting writes the "main" key.
        t.myTotal = 5;
        Host.Quit();
        Assert.True(f.isExit("main"));

        Host.Reset();
        // The 20 ms pause makes the gap between the two runs strictly greater than zero.
        System.Threading.Thread.Sleep(20);
        box = new GameObject("Save").AddComponent<SaveBox1>();
        Host.Step();
        Assert.Equal(2, box.OpenGameCount);
        Assert.Equal(5, box.PlayeingTime);
        Assert.True(System.TimeSpan.Parse(box.MaxPlayDateDelta) > System.TimeSpan.Zero);
    }

    [Fact]
    public void MainSaveWritesMainAsSaveDataXml()
    {
        // MainSave.Save writes a string under "main" whose text contains SaveData.
        MainSave.Save();
        string saved = f.LoadString("main");
        Assert.Contains("SaveData", saved);
    }

    [Fact]
    public void StorageMirrorsTheSaveSwitchesAndCounts()
    {
        var storage = new GameObject("Storage").AddComponent<Storage>();
        Host.Step();
        Assert.True(storage.InTimeSave);
        // The write flags are pushed into f on the next step, and SaveCount is copied back from f.
        storage.writeDebugMode = true;
        storage.writeInTimeSave = false;
        Host.Step();
        Assert.True(f.DebugMode);
        Assert.False(f.InTimeSave);
        f.SaveInt("x", 1);
        Host.Step();
        Assert.Equal(f.SaveCount, storage.SaveCount);
        // Clearing f.DebugMode directly does not last: on the next step the component writes it
        // back to true because writeDebugMode is still set.
        f.DebugMode = false;
        Host.Step();
        Assert.True(f.DebugMode);
    }
}
