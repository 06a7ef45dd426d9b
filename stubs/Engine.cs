// Stand-in for Unity: time, input, logging, application, screen, quality, PlayerPrefs, Resources and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1;
        const float maximumDeltaTime = 1 / 3f; // Unity's default maximumDeltaTime, taken before timeScale
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This equals deltaTime, whereas Unity's smoothDeltaTime is averaged over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = Math.Min(dt, maximumDeltaTime) * scale; time += deltaTime; timeSinceLevelLoad += deltaTime;
        }
        internal static void Reset() { scale = 1; deltaTime = unscaledDeltaTime = time = unscaledTime = timeSinceLevelLoad = 0; }
    }

    public enum KeyCode { UpArrow = 273, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        internal static string NameOf(KeyCode k)
        {
            switch (k)
            {
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                default: return "right";
            }
        }
        static string N(string name) { return name.ToLowerInvariant(); }
        public static bool GetKey(string name) { return Host.Held(N(name)); }
        public static bool GetKeyDown(string name) { return Host.down.Contains(N(name)); }
        public static bool GetKeyUp(string name) { return Host.up.Contains(N(name)); }
        public static bool GetKey(KeyCode k) { return GetKey(NameOf(k)); }
        public static bool GetKeyDown(KeyCode k) { return GetKeyDown(NameOf(k)); }
        public static bool GetMouseButton(int b) { return GetKey("mouse " + b); }
        public static bool GetMouseButtonDown(int b) { return GetKeyDown("mouse " + b); }
        public static bool GetMouseButtonUp(int b) { return GetKeyUp("mouse " + b); }
        public static bool anyKey { get { return Host.anyHeld; } }
        public static Vector3 mousePosition { get { return Host.mousePosition; } }
        /// <summary>
        /// Every other axis reads 0, whereas Unity reads its configured axes, such as Horizontal.
        /// </summary>
        public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? Host.scrollWheel : 0; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public enum ThreadPriority { Low, BelowNormal, Normal, High = 4 }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static bool isWebPlayer { get { return false; } }
        public static int targetFrameRate = -1;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
        public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        public static void Quit() { Host.quitRequested = true; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen;
        /// <summary>
        /// This is a fixed list of two modes. Unity reports the display's own modes.
        /// </summary>
        public static Resolution[] resolutions = { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
        static int[] size;
        /// <summary>As in Unity, the new size takes effect when the frame ends; width and height read the old one until then.</summary>
        public static void SetResolution(int w, int h, bool full) { size = new[] { w, h }; fullScreen = full; }
        internal static void Apply() { if (size != null) { width = size[0]; height = size[1]; size = null; } }
        public static void SetResolution(int w, int h, bool full, int refreshRate) { SetResolution(w, h, full); }
    }

    public static class QualitySettings
    {
        static int level = 3;
        public static int antiAliasing, vSyncCount = 1;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    /// <summary>Kept in memory; Save writes them to the file at Path, read back when the program starts (or Host.Reset).</summary>
    public static class PlayerPrefs
    {
        public static string Path = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static PlayerPrefs() { Load(); }
        internal static void Load()
        {
            prefs.Clear();
            if (!File.Exists(Path)) return;
            foreach (var line in File.ReadAllLines(Path))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                prefs[k] = p[0] == "i" ? (object)int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
            }
        }
        public static void Save()
        {
            File.WriteAllLines(Path, prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
                + Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
        public static void SetInt(string key, int v) { prefs[key] = v; }
        public static void SetFloat(string key, float v) { prefs[key] = v; }
        public static void SetString(string key, string v) { prefs[key] = v ?? ""; }
        public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static float GetFloat(string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0; }
        public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
    }

    /// <summary>Text assets are files under Path (src/Resources/ copied beside the build); art and sound are blank
    /// placeholder files there; prefabs are the ones the host registered with Host.Prefab.</summary>
    public static class Resources
    {
        public static string Path = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject)) return Host.FindPrefab(path);
            string dir = System.IO.Path.Combine(Path, System.IO.Path.GetDirectoryName(path) ?? ""), name = System.IO.Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).FirstOrDefault(f => System.IO.Path.GetFileNameWithoutExtension(f) == name);
            if (file == null) return null;
            if (type == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file)) { name = name };
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            if (type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
            return null;
        }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Host.Live().Cast<Object>().Concat(Host.Live().SelectMany(g => g.components)).OfType<T>().ToArray();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool allowSceneActivation = true;
        public int priority;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        /// <summary>Loads a third of the way each frame up to 0.9; then, once activation is allowed, the scene loads.</summary>
        internal void Tick()
        {
            if (progress < 0.9f) { progress = Math.Min(0.9f, progress + 0.3f); return; }
            if (!allowSceneActivation) return;
            Host.loads.Remove(this);
            Host.LoadNow(scene);
            progress = 1; isDone = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        string sceneName;
        public Scene(string name) { sceneName = name; }
        public string name { get { return sceneName ?? ""; } }
    }
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Scene active = new Scene("");
        /// <summary>Raised when a scene has loaded: the host builds that scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void Clear() { active = new Scene(""); sceneLoaded = null; }
        internal static void Loaded() { if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single); }
        public static Scene GetActiveScene() { return active; }
        /// <summary>Loads at the start of the next frame.</summary>
        public static void LoadScene(string name) { Host.pendingScene = name; }
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Host.loads.Add(op);
            return op;
        }
    }
}
