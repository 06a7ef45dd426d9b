// The host's part: the objects each scene and prefab would hold, with the fields the Inspector would set.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static partial class Scenes
{
    /// <summary>
    /// Makes a new GameObject and parents it under parent's transform. A null parent leaves it at
    /// the root, which is how each scene's Canvas and camera are made.
    /// </summary>
    public static GameObject Child(GameObject parent, string name)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        return g;
    }
    /// <summary>
    /// Creates the child, then adds T to it and returns only the component. Callers reach the new
    /// object through its gameObject, as MainMenu does to stack a MenuButton on the Image.
    /// </summary>
    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>The scene's camera, which also holds the AudioListener.</summary>
    public static Camera Camera()
    {
        // MainMenu, Loading and Story each call this first, so every scene builds its own camera
        // object.
        var cam = new GameObject("Main Camera");
        cam.AddComponent<AudioListener>();
        return cam.AddComponent<Camera>();
    }

    /// <summary>The "TopSystem" prefab: its Canvas with the escape menu's panels, Animators, Black and the scene overlay.</summary>
    public static TopSystem TopSystemPrefab()
    {
        // The root is registered with Host under the name TopSystem. The Resources stub sends
        // GameObject loads to Host.FindPrefab, so those loads can reach this root.
        var root = Host.Prefab("TopSystem");
        var canvas = Child(root, "Canvas");
        var top = root.AddComponent<TopSystem>();
        top.Canvas = canvas;
        top.MainPanel = Child(canvas, "MainPanel");
        top.SaveLoadPanel = Child(canvas, "SaveLoadPanel");
        top.ExitPanel = Child(canvas, "ExitPanel");
        top.PanelCharacter = Child(canvas, "PanelCharacter");
        top.PanelItem = Child(canvas, "PanelItem");
        top.PanelSkill = Child(canvas, "PanelSkill");
        top.PanelOption = Child(canvas, "PanelOption");
        top.AnimatorEscape = canvas.AddComponent<Animator>();
        // The escape-menu canvas starts inactive. Its panels and Animator are created and assigned
        // before this, so TopSystem holds them even while the canvas is hidden.
        canvas.SetActive(false);
        var overlay = Child(root, "CanvasScene");
        top.CanvasScene = overlay;
        top.Black = Add<Image>(overlay, "Black");
        // Alpha 0 makes Black fully transparent, so the overlay shows nothing until its alpha is
        // raised.
        top.Black.color = new Color(0, 0, 0, 0);
        top.SceneImage = Add<Image>(overlay, "SceneImage");
        top.AnimatorTransitionsScene = overlay.AddComponent<Animator>();
        top.AlphaSpeed = 4;
        return top;
    }

    /// <summary>MainMenu: the title's buttons, the About panel, the version, the press-any-key text and the trees.</summary>
    public static MenuButton[] MainMenu()
    {
        Camera();
        var canvas = new GameObject("Canvas");
        // The order matters: Program presses the button at index 0, which must be Game_Start.
        var names = new[] { "Game_Start", "Gallery", "Page", "Exit" };
        var buttons = new MenuButton[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Add<Image> gives the button its Image first; the MenuButton then goes on that same
            // object.
            var b = Add<Image>(canvas, names[i]).gameObject.AddComponent<MenuButton>();
            b.aText = Add<Text>(b.gameObject, "Text");
            b.Squ = Child(b.gameObject, "Squ");
            b.MouseOnSpr = new Sprite { name = "on" };
            b.MouseExitSpr = new Sprite { name = "exit" };
            b.MouseLockSpr = new Sprite { name = "lock" };
            b.MouseOnColor = Color.white;
            // The exit colour is a mid grey (0.5 on each channel, full alpha), between the white
            // of hover and the black of lock.
            b.MouseExitColor = new Color(0.5f, 0.5f, 0.5f, 1);
            b.MouseLockColor = Color.black;
            b.MouseClickClip = new AudioClip { name = "click" };
            b.MouseLockClip = new AudioClip { name = "lock" };
            buttons[i] = b;
        }
        var handle = canvas.AddComponent<MainMenuHandle>();
        handle.About = Child(canvas, "About");
        // About starts hidden.
        handle.About.SetActive(false);
        var version = canvas.AddComponent<AllStaticData>();
        version.aVersionData = new VersionData { Head = 1, Middle = 2, Last = 3, aPublicType = VersionData.PublicType.beta };
        // The Version text's SetVersion is pointed at the AllStaticData on the canvas, which holds
        // version 1.2.3 beta.
        Add<Text>(canvas, "Version").gameObject.AddComponent<SetVersion>().aAllStaticData = version;
        var press = canvas.AddComponent<PressAnyKey>();
        press.N = Child(canvas, "N");
        press.T = Child(canvas, "T");
        // Of the two press-any-key children, N starts active and T starts inactive.
        press.T.SetActive(false);
        press.clip = new AudioClip { name = "open" };
        var trees = Add<Image>(canvas, "Trees").gameObject.AddComponent<TitleTreeAnimation>();
        // The image field is the Image made by Add<Image> on this same object, and it receives the
        // two tree sprites.
        trees.image = trees.GetComponent<Image>();
        trees.Treez = new[] { new Sprite { name = "tree0" }, new Sprite { name = "tree1" } };
        // The array keeps the order of names, so buttons[0] is Game_Start.
        return buttons;
    }

    /// <summary>LoadingBarScene: the LoadingPage with its LoadingBar and Animator.</summary>
    public static LoadingPage Loading()
    {
        Camera();
        var canvas = new GameObject("Canvas");
        var page = canvas.AddComponent<LoadingPage>();
        // The LoadingBar gets its own child object, and its Bar Image sits one level below that.
        page.aLoadingBar = Add<LoadingBar>(canvas, "LoadingBar");
        page.aLoadingBar.Bar = Add<Image>(page.aLoadingBar.gameObject, "Bar");
        page.miyaya = Add<Animator>(canvas, "Miyaya");
        page.WaitTime = 3;
        page.SpaceTime = 1;
        return page;
    }

    /// <summary>AVG001: a StoryScriptImporter and an AVG_v2 on one object, with the texts, actors, background and tip it names.</summary>
    public static AVG_v2 Story(StoryScriptImporter.ImportType importType)
    {
        Camera();
        var canvas = new GameObject("Canvas");
        var talker = Add<Text>(canvas, "TalkerName");
        var shower = Add<Text>(canvas, "TalkText");
        // The LimitText sits on the TalkText object and shows through that Text. AVG_v2 gets the
        // LimitText, and Program reads its Over and OriginText to print each line.
        var limit = shower.gameObject.AddComponent<LimitText>();
        limit.Shower = shower;
        // There are three actor slots, Actor0 to Actor2. Each carries its own Image,
        // exUIFlippable, Animator and a DataPath text child.
        var actors = new Actor2[3];
        for (int i = 0; i < actors.Length; i++)
        {
            var img = Add<Image>(canvas, "Actor" + i);
            var actor = img.gameObject.AddComponent<Actor2>();
            actor.img = img;
            actor.Flippable = img.gameObject.AddComponent<exUIFlippable>();
            actor.animator = img.gameObject.AddComponent<Animator>();
            // These are the Animator state names the actor plays on entering and leaving.
            actor.AdmissionAnimation = "Admission";
            actor.WithdrewAnimation = "Withdrew";
            actor.DataPathShower = Add<Text>(img.gameObject, "DataPath");
            actors[i] = actor;
        }
        var story = Child(canvas, "AVG");
        // The importer sits on the same object as AVG_v2 and is added before it. Its import type
        // comes from the caller, and Program passes StaticString.
        story.AddComponent<StoryScriptImporter>().aImportType = importType;
        // AVG_v2 is wired here with the talker text, the LimitText, the actors, the talking and
        // non-talking colours, the background and the end tip.
        var avg = story.AddComponent<AVG_v2>();
        avg.TalkerNameShower = talker;
        avg.TextShower = limit;
        avg.Actorz = actors;
        avg.Talking = Color.white;
        avg.noTalking = new Color(0.5f, 0.5f, 0.5f, 1);
        avg.BackgroundImage = Add<Image>(canvas, "Background");
        avg.EndTip = Child(canvas, "EndTip");
        avg.SkipTimer.Cycle = 0.2f;
        return avg;
    }
}
