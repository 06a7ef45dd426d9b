// The host's part: the objects each scene and prefab would hold, with the fields the Inspector would set.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static partial class Scenes
{
    public static GameObject Child(GameObject parent, string name)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        return g;
    }
    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>The scene's camera, which also holds the AudioListener.</summary>
    public static Camera Camera()
    {
        var cam = new GameObject("Main Camera");
        cam.AddComponent<AudioListener>();
        return cam.AddComponent<Camera>();
    }

    /// <summary>AVG001: a StoryScriptImporter and an AVG_v2 on one object, with the texts, actors, background and tip it names.</summary>
    public static AVG_v2 Story(StoryScriptImporter.ImportType importType)
    {
        Camera();
        var canvas = new GameObject("Canvas");
        var talker = Add<Text>(canvas, "TalkerName");
        var shower = Add<Text>(canvas, "TalkText");
        var limit = shower.gameObject.AddComponent<LimitText>();
        limit.Shower = shower;
        var actors = new Actor2[3];
        for (int i = 0; i < actors.Length; i++)
        {
            var img = Add<Image>(canvas, "Actor" + i);
            var actor = img.gameObject.AddComponent<Actor2>();
            actor.img = img;
            actor.Flippable = img.gameObject.AddComponent<exUIFlippable>();
            actor.animator = img.gameObject.AddComponent<Animator>();
            actor.AdmissionAnimation = "Admission";
            actor.WithdrewAnimation = "Withdrew";
            actor.DataPathShower = Add<Text>(img.gameObject, "DataPath");
            actors[i] = actor;
        }
        var story = Child(canvas, "AVG");
        story.AddComponent<StoryScriptImporter>().aImportType = importType;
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
