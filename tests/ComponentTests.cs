/*
 * Checks the smaller components one at a time against the simulated host: music fades and one-shot
 * sounds, the flow step runner, keyboard and mouse state, motion and fade components, small
 * utilities, UI mesh effects and static helpers. Each test builds its objects by hand, usually
 * after Scenes.Camera. It then advances frames with Host.Step or Host.StepUntil and checks the
 * state that results. Bgm and State look up the object named BGM on every access, so they always
 * see the music object of the current frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class ComponentTests : EngineTest
{
    static AudioSource Bgm { get { return GameObject.Find("BGM").GetComponent<AudioSource>(); } }
    static AudioControl.State State { get { return GameObject.Find("BGM").GetComponent<AudioControl>().NowState; } }

    [Fact]
    public void TheMusicFadesInCrossFadesAndFadesOut()
    {
        Scenes.Camera();
        // With useMyMusic set, one frame is enough for the BGM source to hold bgm_normalFight,
        // looping.
        new GameObject("Music").AddComponent<BGMManager>().useMyMusic = true;
        Host.Step();
        Assert.Equal("bgm_normalFight", Bgm.clip.name);
        Assert.True(Bgm.loop);
        // The fade-in settles in StayUp at volume 1 within two seconds.
        Assert.True(Host.StepUntil(() => State == AudioControl.State.StayUp, 2));
        Assert.Equal(1, Bgm.volume);
        // Playing a new path first fades the old clip down, then swaps in town and fades it up.
        BGM.Play("sound/BGM/town");
        Assert.Equal(AudioControl.State.Downing, State);
        Assert.True(Host.StepUntil(() => Bgm.clip.name == "town", 2));
        Assert.Equal(AudioControl.State.Uping, State);
        Assert.True(Host.StepUntil(() => State == AudioControl.State.StayUp, 2));
        // An empty path fades out to StayDown at volume 0.
        BGM.Play("");
        Assert.True(Host.StepUntil(() => State == AudioControl.State.StayDown, 2));
        Assert.Equal(0, Bgm.volume);
        // StrongPlay swaps the clip at once and starts it without a fade. Passing null stops
        // playback.
        BGM.StrongPlay("sound/BGM/ending");
        Assert.Equal("ending", Bgm.clip.name);
        Assert.True(Bgm.isPlaying);
        BGM.StrongPlay(null);
        Assert.False(Bgm.isPlaying);
    }

    [Fact]
    public void AStrongSetterStartsTheMusicAndBringsItToItsVolume()
    {
        Scenes.Camera();
        var setter = new GameObject("Setter").AddComponent<BGMSetter>();
        setter.useMyMusic = true;
        // A strong setter starts its clip, and the volume climbs to BGMSetter.Volume within a
        // second.
        setter.strong = true;
        Host.Step();
        Assert.Equal("bgm_normalFight", Bgm.clip.name);
        Assert.True(Host.StepUntil(() => Bgm.volume == BGMSetter.Volume, 1));
    }

    [Fact]
    public void OneShotSoundsPlayAtTheMultiplierAndGoAfterTheirClip()
    {
        var listener = Scenes.Camera().gameObject;
        // The clip is given a 0.5 second length so the lifetime of each sound can be checked.
        var clip = new AudioClip { name = "ding", length = 0.5f };
        sound.Volume_MultiplyType = 0.5f;
        var a = sound.Play(clip);
        var b = sound.PlayEasy(clip);
        // Play parents its source under the listener and names it sound_ plus the clip name.
        // Volume is the 0.5 multiplier, and an empty path returns null.
        Assert.Same(listener.transform, a.transform.parent);
        Assert.Equal("sound_ding", a.name);
        Assert.Equal(0.5f, a.volume);
        Assert.True(a.isPlaying);
        Assert.Null(sound.Play(""));
        // Destroyed Unity objects test false. After 0.6 s the PlayEasy source is gone while Play's
        // source remains, and by 1.6 s Play's source is gone too.
        Host.StepUntil(() => false, 0.6f);
        Assert.False(b);
        Assert.True(a);
        Host.StepUntil(() => false, 1);
        Assert.False(a);

        var go = new GameObject("Speaker");
        go.transform.position = new Vector3(3, 4, 0);
        var my = go.AddComponent<myPlaySound>();
        my.soundToPlay = clip;
        my.SoundVolume = 0.3f;
        var multi = go.AddComponent<MultiMyPlay>();
        multi.Soundz = new[] { new SoundWithVolume { s = clip, volume = 0.7f } };
        var source = go.AddComponent<AudioSource>();
        source.clip = clip;
        var delay = go.AddComponent<delayPlaySound>();
        Host.Step();
        // my and multi each spawn a sound_ding source at their own volume, 0.3 and 0.7, with my's
        // placed at the speaker. delayPlaySound starts the object's own AudioSource.
        my.Play();
        multi.Play(0);
        delay.Play();
        // Only these two carry that name, because the earlier one-shots have already been
        // destroyed.
        var sources = Object.FindObjectsOfType<AudioSource>().Where(s => s.name == "sound_ding").ToArray();
        Assert.Equal(new[] { 0.3f, 0.7f }, sources.Select(s => s.volume));
        Assert.Equal(new Vector3(3, 4, 0), sources[0].transform.position);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void FlowRunsOneStepAFrameAndStopsAtAnUnknownStep()
    {
        Scenes.Camera();
        Scenes.TopSystemPrefab();
        var flow = new GameObject("Flow").AddComponent<flow>();
        // Each entry is a command followed by comma-separated arguments. The last one, dance, is
        // an unknown step.
        flow.WaitToDo = new List<string> { "idle", "wait,0.5", "play_sound,sound/BGM/town", "play_BGM,sound/BGM/town", "go,map", "dance" };
        // idle completes in one frame. wait,0.5 holds the index at 1 until about half a second has
        // passed.
        Host.Step();
        Assert.Equal(1, flow.DoingIndex);
        Host.Step();
        Assert.Equal(1, flow.DoingIndex);
        Assert.True(Host.StepUntil(() => flow.DoingIndex == 2, 1));
        // play_sound, play_BGM and go each act in their own frame. They spawn a one-shot named
        // after its path, switch the music, and set the loading target.
        Host.Step();
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.name == "sound_sound/BGM/town");
        Host.Step();
        Assert.Equal("town", Bgm.clip.name);
        Host.Step();
        Assert.Equal("map", LoadingPage.GoSceneTarget);
        // After go runs, the index stays at 4 instead of advancing.
        Assert.Equal(4, flow.DoingIndex);
        // Jumping to the unknown step leaves the index at 5 after a frame.
        flow.DoingIndex = 5;
        Host.Step();
        Assert.Equal(5, flow.DoingIndex);
    }

    [Fact]
    public void KeysAndTheMouseReportTheirMomentsForOneFrame()
    {
        var kt = new GameObject("Keys").AddComponent<KeyboardTester>();
        // With From jump and To space, pressing space drives the jump target.
        kt.From = "jump";
        kt.To = "space";
        kt.TargetKey = "jump";
        Scenes.Camera();
        var mt = new GameObject("Mouse").AddComponent<Test.MouseTester>();
        Host.Step();
        Host.Key("space", true);
        Host.Mouse(1, true);
        Host.mousePosition = new Vector3(640, 180, 0);
        Host.scrollWheel = 0.5f;
        Host.Step();
        Assert.True(kt.Ing);
        Assert.True(kt.Down);
        // On the press frame the held flags and the down-moment flags are both set.
        Assert.True(keyboard.DownMoment.Space);
        Assert.True(mt.Right && !mt.Left);
        // Worked numbers for a mouse at (640, 180): World equals the input, Pixel flips y to 720 -
        // 180 = 540, and Mul gives 640 / 1280 = 0.5 and 540 / 720 = 0.75.
        Assert.Equal(new Vector2(640, 180), mt.World);
        Assert.Equal(new Vector2(640, 540), mt.Pixel);
        Assert.Equal(new Vector2(0.5f, 0.75f), mt.Mul);
        Assert.Equal(0.5f, mt.Wheel);
        Host.Step();
        // On the next frame the held flags remain while the moments clear.
        Assert.True(kt.Ing && !kt.Down && !kt.Up);
        Assert.True(mouse.button.pressing.Right && !mouse.button.DownMoment.Right);
        Host.Key("space", false);
        Host.Mouse(1, false);
        Host.Step();
        // Release sets Up for a single frame. A name that is not pressed, such as attack, reads
        // false.
        Assert.True(kt.Up);
        Assert.True(mouse.button.UpMoment.Right);
        Assert.False(keyboard.pressing["attack"]);
        Host.Step();
        Assert.False(kt.Up);
    }

    [Fact]
    public void MotionComponentsMoveTurnAndFadeFrameByFrame()
    {
        var timer = new GameObject("Timer").AddComponent<UserTimer>();
        var mover = new GameObject("Mover").AddComponent<CommandMove>();
        mover.World = true;
        mover.Move = new Vector2(2, 0);
        var control = mover.gameObject.AddComponent<CommandMoveControler>();
        control.commandMove = mover;
        control.XToggle = true;
        // With XToggle and a 0.5 s cycle, the mover's x direction is negative by about 0.8 s.
        control.Cycle.Cycle = 0.5f;
        control.Cycle.NoFirst = true;
        var spin = new GameObject("Spin").AddComponent<CommandRotate>();
        spin.ZRotateSpeed = 90;
        var sign = new GameObject("Sign").AddComponent<RotateSign>();
        var turn = new GameObject("Turn").AddComponent<TriggerToRotate>();
        var img = Scenes.Add<Image>(null, "Shine");
        var shine = img.gameObject.AddComponent<AlphaShine>();
        shine.Count = 1;
        shine.Speed = 2;
        var txt = Scenes.Add<Text>(null, "Same");
        var same = txt.gameObject.AddComponent<AlphaSame>();
        same.MockImage = img;
        var scale = new GameObject("Scale").AddComponent<ScaleAnimation>();
        scale.TargetScale = new Vector3(2, 2, 1);
        scale.ScaleSpeed = 2;
        var clock = new GameObject("Clock").AddComponent<myTime>();
        Host.Step();
        turn.StartRotate();
        Host.StepUntil(() => false, 0.4f);
        // After 0.4 s: the mover has covered 2 per second × 0.4 = 0.8, the spinner has turned
        // about 90 × 0.4 = 36 degrees, and the copied alpha matches the shine.
        Assert.Equal(0.4f * 2, mover.Position2D.x, 1);
        Assert.InRange(spin.transform.eulerAngles.z, 35, 39);
        Assert.True(sign.transform.eulerAngles.z > 20);
        Assert.True(turn.transform.eulerAngles.z > 40);
        Assert.True(img.color.a < 1);
        Assert.Equal(img.color.a, txt.color.a);
        // The scale may already have arrived at 2, or it may only be past 1.5.
        Assert.True(scale.ArrivedIs || scale.transform.localScale.x > 1.5f);
        Host.StepUntil(() => false, 0.4f);
        Assert.True(mover.Move.x < 0);
        // About 0.8 s have passed, and both running totals exceed 0.7 and agree to one decimal.
        Assert.True(global::t.total > 0.7f);
        Assert.Equal(global::t.total, UserTimer.Total, 1);
        turn.EndRotate();
        // EndRotate snaps the rotation back to zero.
        Assert.Equal(0, turn.transform.eulerAngles.z, 3);
        // Once Count reaches 0 the shine stops, so the alpha holds for the next frame.
        Assert.True(Host.StepUntil(() => shine.Count == 0, 2));
        float a = img.color.a;
        Host.Step();
        Assert.Equal(a, img.color.a);
        float animal = timer.animalTotal;
        // A timeScale of 0 on the timer freezes animalTotal.
        timer.timeScale = 0;
        Host.Step();
        Host.Step();
        Assert.Equal(animal, timer.animalTotal);
    }

    [Fact]
    public void SmallComponentsDoWhatTheirCodeSays()
    {
        Scenes.Camera();
        var follow = Scenes.Add<RectTransform>(null, "Cursor").gameObject.AddComponent<FollowMouse>();
        var drag = new GameObject("Drag").AddComponent<Dragable>();
        var spring = new GameObject("Spring").AddComponent<SpringJoint2D>();
        spring.connectedAnchor = new Vector2(640, 360);
        var pin = spring.gameObject.AddComponent<TranslateSpringToScreen>();
        pin.aSpringJoint2D = spring;
        var tipText = Scenes.Add<Text>(null, "Tip");
        var tip = tipText.gameObject.AddComponent<RandomTip>();
        tip.TextShower = tipText;
        tip.Tips = new[] { "提示" };
        tip.SetToClose = new GameObject("Loading");
        var rnd = Scenes.Add<Text>(null, "Random").gameObject.AddComponent<RandomSetText>();
        rnd.From = 5; rnd.To = 5; rnd.Format = "第{0}關";
        var pics = new GameObject("Pics").AddComponent<MultiPicturePlayer>();
        pics.aSpriteRenderer = pics.gameObject.AddComponent<SpriteRenderer>();
        pics.SelfPreLoad = true;
        pics.Picturez = new List<Sprite> { new Sprite { name = "p0" }, new Sprite { name = "p1" } };
        pics.To = 1;
        pics.Speed = 2;
        var keep = new GameObject("Keep").AddComponent<DontDestroy>();
        var hide = new GameObject("Hide").AddComponent<SetActiveFalse>();
        var gizmo = new GameObject("Gizmo").AddComponent<dalletroGizmo>();
        var gui = new GameObject("GUI").AddComponent<dalletroGUI>();
        var mesh = new GameObject("Mesh");
        var filter = mesh.AddComponent<MeshFilter>();
        filter.mesh.normals = new[] { Vector3.forward, Vector3.forward, Vector3.forward };
        filter.mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
        mesh.AddComponent<MeshCollider>();
        mesh.AddComponent<ReverseNormals>();
        var box = new GameObject("Safe").AddComponent<Safebox>();
        box.reback = new GameObject("Back").transform;
        box.reback.position = new Vector3(1, 2, 3);
        Host.mousePosition = new Vector3(10, 20, 0);
        Host.Step();
        // FollowMouse copies the mouse position directly.
        Assert.Equal(new Vector3(10, 20, 0), follow.transform.position);
        drag.BegingDrag();
        Host.mousePosition = new Vector3(15, 25, 0);
        drag.OnDrag();
        // Dragging moves by the mouse delta since dragging began: (15, 25) minus (10, 20) gives
        // (5, 5).
        Assert.Equal(new Vector3(5, 5, 0), drag.transform.position);
        Assert.Equal(new Vector2(640, 360), spring.connectedAnchor);
        // The anchor itself is unchanged, while pin.v is the anchor as a screen fraction, 640 /
        // 1280 and 360 / 720.
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), pin.v);
        // With a single tip, RandomTip must show that tip, and it hides SetToClose.
        Assert.Equal("提示", tipText.text);
        Assert.False(tip.SetToClose.activeSelf);
        // From and To of 5 force the number, which is written into the format.
        Assert.Equal("第5關", rnd.GetComponent<Text>().text);
        // With preload, the first frame shows p0, and at speed 2 the sprite reaches p1 within a
        // second.
        Assert.Equal("p0", pics.aSpriteRenderer.sprite.name);
        Host.StepUntil(() => pics.aSpriteRenderer.sprite.name == "p1", 1);
        Assert.Equal("p1", pics.aSpriteRenderer.sprite.name);
        // A second DontDestroy is removed after a frame, leaving the first as the only one.
        new GameObject("Keep2").AddComponent<DontDestroy>();
        Host.Step();
        Assert.Same(keep, Object.FindObjectsOfType<DontDestroy>().Single());
        hide.toSetActiveFalse();
        Assert.False(hide.gameObject.activeSelf);
        // ReverseNormals negates the normals and swaps the first two indices of each triangle,
        // 0,1,2 to 1,0,2. It also gives the mesh to the collider.
        Assert.Equal(-Vector3.forward, filter.mesh.normals[0]);
        Assert.Equal(new[] { 1, 0, 2 }, filter.mesh.GetTriangles(0));
        Assert.Same(filter.mesh, mesh.GetComponent<MeshCollider>().sharedMesh);
        var thing = new GameObject("Thing").AddComponent<Collider>();
        // RequireReceiver makes SendMessage fail if nothing handles OnTriggerEnter. The handler
        // moves the collider to reback's position.
        box.SendMessage("OnTriggerEnter", thing, SendMessageOptions.RequireReceiver);
        Assert.Equal(new Vector3(1, 2, 3), thing.transform.position);
        string s = "舊";
        // The text area hands back the string unchanged, the scroll value is kept, and the nested
        // Verti and Hori callbacks still run.
        gui.TextArea_ReadWrite(ref s);
        Assert.Equal("舊", s);
        var scroll = new Vector2(0, 3);
        bool drawn = false;
        gui.ScrollBar_Controlable(ref scroll, () => gui.Verti(() => gui.Hori(() => drawn = true)));
        Assert.True(drawn);
        Assert.Equal(new Vector2(0, 3), scroll);
        // A default GUIData has a Bounds width of 5.
        Assert.Equal(new Rect(0, 0, 5, 5).width, new dalletroGUI.GUIData().Bounds.width);
        // Across a scene load the DontDestroy object survives and the gizmo object is destroyed.
        SceneManagerLoad("next");
        Assert.True(keep);
        Assert.False(gizmo);

        var watchdog = new GameObject("Watchdog").AddComponent<safeTest>();
        Host.Step();
        // A plain frame does not request quit, but a step of 1 does.
        Assert.False(Host.quitRequested);
        Host.Step(1);
        Assert.True(Host.quitRequested);
        // th is read by reflection as a Thread so that it can be joined after quitting.
        var th = (System.Threading.Thread)typeof(safeTest).GetField("th", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(watchdog);
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        // Console output is captured during Quit and restored in finally. The thread must end
        // within a second and print no exception.
        System.Console.SetOut(log);
        try { Host.Quit(); }
        finally { System.Console.SetOut(console); }
        Assert.True(th.Join(1000));
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Equal(t.MyTimeState.Playing, t.myTimeState);
    }
    /// <summary>
    /// Steps once after LoadScene so the scene switch is processed before any assertion.
    /// </summary>
    static void SceneManagerLoad(string name)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        Host.Step();
    }

    /// <summary>
    /// Builds a 30 by 10 quad of four white vertices and two triangles, giving six stream vertices
    /// for the mesh effects.
    /// </summary>
    static VertexHelper Quad()
    {
        var vh = new VertexHelper();
        foreach (var p in new[] { new Vector3(0, 0), new Vector3(0, 10), new Vector3(30, 10), new Vector3(30, 0) })
            vh.AddVert(new UIVertex { position = p, color = new Color32(255, 255, 255, 255) });
        vh.AddTriangle(0, 1, 2);
        vh.AddTriangle(2, 3, 0);
        return vh;
    }

    [Fact]
    public void MeshEffectsOutlineAndMirrorAGraphicsVertices()
    {
        var text = Scenes.Add<Text>(null, "Label");
        var nicer = text.gameObject.AddComponent<NicerOutline>();
        var outline = text.gameObject.AddComponent<dalletroOutline>();
        var flip = text.gameObject.AddComponent<exUIFlippable>();
        var rect = (RectTransform)text.transform;
        rect.sizeDelta = new Vector2(40, 20);
        Host.Step();
        nicer.effectDistance = new Vector2(700, -2);
        // An effectDistance x of 700 is clamped to 600.
        Assert.Equal(600, nicer.effectDistance.x);
        nicer.effectDistance = new Vector2(2, -2);

        var vh = Quad();
        // NicerOutline turns 6 stream vertices into 6 × 9 = 54, with the original last. A copy
        // offset by (2, -2) carries alpha 128.
        nicer.ModifyMesh(vh);
        var verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);
        Assert.Equal(6 * 9, verts.Count);
        Assert.Equal(new Vector3(0, 0), verts.Last().position);
        Assert.Contains(verts, v => v.position == new Vector3(2, -2) && v.color.a == 128);

        vh = Quad();
        // dalletroOutline adds copies and keeps whole triangles, so the count stays a multiple of
        // 3.
        outline.ModifyMesh(vh);
        vh.GetUIVertexStream(verts);
        Assert.True(verts.Count > 6);
        Assert.Equal(0, verts.Count % 3);

        vh = Quad();
        flip.horizontal = true;
        // The horizontal flip negates x. In stream order 0,1,2,2,3,0 the x values 0,0,30,30,30,0
        // become 0,0,-30,-30,-30,0.
        flip.ModifyMesh(vh);
        vh.GetUIVertexStream(verts);
        Assert.Equal(new[] { 0f, 0f, -30f, -30f, -30f, 0f }, verts.Select(v => v.position.x));

        var m = new Mesh();
        Quad().FillMesh(m);
        // The Mesh overload flips the same way, so its minimum x is -30.
        flip.ModifyMesh(m);
        Assert.Equal(-30, m.vertices.Min(v => v.x));
    }

    [Fact]
    public void ARandomValueCanLandOnEitherEndInEitherOrder()
    {
        var seen = new HashSet<int>();
        // Both argument orders run 200 times each. Both bounds must be reachable, and equal bounds
        // return that value.
        for (int i = 0; i < 200; i++) { seen.Add(stochastic.Value(1, 3)); seen.Add(stochastic.Value(3, 1)); }
        Assert.Equal(new[] { 1, 2, 3 }, seen.OrderBy(x => x));
        Assert.Equal(4, stochastic.Value(4, 4));
    }

    /// <summary>
    /// Compares by reference with a constant hash, and serves as the tracked value for
    /// Trigger.State.
    /// </summary>
    class Tag : IEqualityComparer<Tag>
    {
        public bool Equals(Tag a, Tag b) { return ReferenceEquals(a, b); }
        public int GetHashCode(Tag a) { return 0; }
    }

    [Fact]
    public void TheHelpersKeepTheirRulesAtTheirEdges()
    {
        // SubStringInLength(3, 10) on hello runs past the end and returns lo.
        Assert.Equal("lo", "hello".SubStringInLength(3, 10));
        // Lock01no1 of 1 must come back below 1.
        Assert.True(vc.Lock01no1(1) < 1);
        var state = new Trigger.State<Tag>();
        var tag = new Tag();
        // The first set of a tag reports false, and setting the same tag again reports true.
        Assert.False(state.SetAndCheckChange(tag));
        Assert.True(state.SetAndCheckChange(tag));
        var turned = new GameObject("Turned").transform;
        turned.eulerAngles = new Vector3(0, 0, 90);
        tre.Set(turned);
        // After tre.Set, MoveInWorld on a transform turned 90 degrees still moves along world x.
        tre.MoveInWorld(new Vector3(1, 0, 0));
        Assert.Equal(new Vector3(1, 0, 0), turned.position);
    }
}
