// Stand-in for Unity: the engine loop. Host.Step runs one frame; the host (example/, tests) calls it,
// builds each scene's objects on SceneManager.sceneLoaded and registers prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static List<GameObject> objects = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static HashSet<string> keys = new HashSet<string>(), lastKeys = new HashSet<string>();
        internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
        static Collider2D hovered, pressed;
        internal static int frame;
        internal static string pendingScene;
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();

        /// <summary>Where the mouse is, in screen pixels; set by the host.</summary>
        public static Vector3 mousePosition;
        /// <summary>The scroll wheel's movement this frame; set by the host.</summary>
        public static float scrollWheel;
        /// <summary>Set by Application.Quit: the host ends its loop.</summary>
        public static bool quitRequested;

        /// <summary>Presses (true) or releases (false) a key by its name ("escape", "space", "f", "left", ...).</summary>
        public static void Key(string name, bool pressed) { if (pressed) keys.Add(name.ToLowerInvariant()); else keys.Remove(name.ToLowerInvariant()); }
        public static void Key(KeyCode code, bool pressed) { Key(Input.NameOf(code), pressed); }
        /// <summary>Presses or releases mouse button 0, 1 or 2.</summary>
        public static void Mouse(int button, bool pressed) { Key("mouse " + button, pressed); }
        internal static bool Held(string name) { return lastKeys.Contains(name); }
        internal static bool anyHeld { get { return lastKeys.Count > 0; } }

        /// <summary>A prefab for Resources.Load: an object kept out of the scene and sent no messages.</summary>
        public static GameObject Prefab(string path)
        {
            var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { isAsset = true };
            prefabs[path] = go;
            return go;
        }
        internal static GameObject FindPrefab(string path) { GameObject go; return prefabs.TryGetValue(path, out go) ? go : null; }

        /// <summary>Ends everything, as a new start of the program would (PlayerPrefs stay as saved).</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) if (g.transform.parent == null) DestroyNow(g);
            objects.Clear(); coroutines.Clear(); sleeping.Clear(); destroys.Clear(); prefabs.Clear(); loads.Clear(); touching.Clear();
            keys.Clear(); lastKeys.Clear(); down.Clear(); up.Clear();
            hovered = pressed = null; pendingScene = null; quitRequested = false; scrollWheel = 0; mousePosition = Vector3.zero;
            Time.Reset(); SceneManager.Clear(); PlayerPrefs.Load(); AudioListener.volume = 1;
            Screen.SetResolution(1280, 720, false); Screen.Apply(); Application.targetFrameRate = -1;
            QualitySettings.SetQualityLevel(3); QualitySettings.antiAliasing = 0; QualitySettings.vSyncCount = 1;
        }

        /// <summary>Quits as Unity does: OnApplicationQuit to every object, then PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            foreach (var c in Behaviours()) Call(c, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Step(float dt = 1 / 60f)
        {
            frame++;
            Time.Advance(dt);
            WakeSleeping();
            inFrame = true;
            try { Frame(dt); }
            finally { inFrame = false; }
        }
        static void Frame(float dt)
        {
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
            foreach (var op in loads.ToList()) op.Tick();
            StartNew();
            down = new HashSet<string>(keys.Except(lastKeys)); up = new HashSet<string>(lastKeys.Except(keys));
            lastKeys = new HashSet<string>(keys);
            // FixedUpdate runs exactly once per Step here, on the frame's own dt. Unity instead
            // runs it on its fixed timestep, so a rendered frame can have zero, one or several
            // FixedUpdate calls.
            foreach (var c in Behaviours(true)) Call(c, "FixedUpdate", null);
            Contacts();
            MouseMessages();
            foreach (var c in Behaviours(true)) Call(c, "Update", null);
            RunCoroutines(false);
            foreach (var a in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
            {
                if (a is Animator) ((Animator)a).Tick(dt);
                if (a is AudioSource) ((AudioSource)a).Tick(dt);
            }
            foreach (var c in Behaviours(true)) Call(c, "LateUpdate", null);
            foreach (var c in Behaviours(true)) Call(c, "OnGUI", null);
            RunCoroutines(true);
            foreach (var d in destroys.ToList())
                if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
            Screen.Apply();
            scrollWheel = 0;
        }

        /// <summary>Steps frames until the condition holds or the seconds run out; true when it held.</summary>
        public static bool StepUntil(Func<bool> condition, float seconds = 30, float dt = 1 / 60f)
        {
            for (float t = 0; t < seconds; t += dt) { if (condition()) return true; Step(dt); }
            return condition();
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToList();
        }
        static List<MonoBehaviour> Behaviours(bool started = false)
        {
            return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .Where(c => !started || c.enabled && c.started).ToList();
        }
        internal static void Add(GameObject g) { objects.Add(g); }

        static void StartNew()
        {
            foreach (var c in Behaviours().Where(c => c.enabled && c.awoken && !c.started))
            {
                if (c.started || !c.isActiveAndEnabled) continue;
                c.started = true;
                Call(c, "Start", null);
            }
        }

        static bool inFrame;
        static int loading;
        static List<Component> sleeping = new List<Component>();
        /// <summary>Added by the game during a frame: awake at once. Added by the host (between frames, or while it
        /// builds a loaded scene): awake together once the scene is built, as Unity loads a scene.</summary>
        internal static void Added(Component c)
        {
            if (inFrame && loading == 0) Wake(c); else sleeping.Add(c);
        }
        static void WakeSleeping()
        {
            var list = sleeping; sleeping = new List<Component>();
            foreach (var c in list) if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
        }
        internal static void Wake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Call(c, "Awake", null);
            if (!c.destroyed && c is Behaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
        }
        internal static void Activate(GameObject root)
        {
            foreach (var g in root.transform.SelfAndChildren().Where(x => x.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList())
                    if (!c.awoken) Wake(c);
                    else if (c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnEnable", null);
        }
        internal static void Deactivated(GameObject g)
        {
            foreach (var c in g.components.ToList())
                if (c.awoken && c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnDisable", null);
            coroutines.RemoveAll(co => co.owner.gameObject == g);
        }

        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        /// <summary>Calls a message by name, public or not, with its argument when it takes one; false when there is none.</summary>
        internal static bool Call(Component c, string name, object arg)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return false;
            MethodInfo m; string key = c.GetType().FullName + "." + name;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines.Where(co => co.owner == owner && (routine == null || co.root == routine)).ToList()) End(co);
        }
        static void End(Coroutine co) { co.done = true; coroutines.Remove(co); }
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); End(co); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) End(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.waitFor = y;
                co.resumeAt = frame;
                if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { End(co); continue; }
                object w = co.waitFor;
                bool ready = endOfFrame ? w is WaitForEndOfFrame
                    : w is WaitForEndOfFrame ? false
                    : w is WaitForSeconds ? Time.time >= co.resumeAt
                    : w is Coroutine ? ((Coroutine)w).done
                    : w is AsyncOperation ? ((AsyncOperation)w).isDone
                    : co.resumeAt < frame;
                if (ready) Advance(co);
            }
        }

        // ---- destroy and clone ----
        internal static void Destroy(Object o, float delay)
        {
            if (!ReferenceEquals(o, null)) destroys.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }
        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            var go = o as GameObject;
            var c = o as Component;
            if (c is Transform) go = c.gameObject;
            if (go != null)
            {
                foreach (var g in go.transform.SelfAndChildren().Reverse().ToList())
                {
                    bool active = g.activeInHierarchy;
                    foreach (var x in g.components.ToList()) Gone(x, active);
                    g.destroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (c != null) { Gone(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }
        static void Gone(Component c, bool active)
        {
            if (active && c.awoken && c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnDisable", null);
            if (c.awoken) Call(c, "OnDestroy", null);
            c.destroyed = true;
            coroutines.RemoveAll(co => co.owner == c);
        }

        /// <summary>Instantiate: copies the object's tree and components; references into the tree point at the copy.</summary>
        internal static Object Clone(Object original)
        {
            var comp = original as Component;
            var go = comp != null ? comp.gameObject : original as GameObject;
            if (go == null)
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject.building = true;
            try { CopyTree(go, null, map); }
            finally { GameObject.building = false; }
            var root = (GameObject)map[go];
            root.name = go.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                CopyFields(pair.Key, pair.Value, map);
                if (pair.Key is Behaviour) ((Behaviour)pair.Value).on = ((Behaviour)pair.Key).on;
            }
            foreach (var g in root.transform.SelfAndChildren()) objects.Add(g);
            if (root.activeInHierarchy) Activate(root);
            return comp != null ? map[comp] : root;
        }
        static void CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name);
            g.SetActiveRaw(src.activeSelf);
            map[src] = g;
            Transform st = src.transform;
            // Besides the local position, rotation and scale set below, a cloned RectTransform
            // gets only sizeDelta and anchorMax. Unity's Instantiate copies every RectTransform
            // value, anchorMin and pivot included.
            if (st is RectTransform) { g.transform.ToRect(); var r = (RectTransform)g.transform; var sr = (RectTransform)st; r.sizeDelta = sr.sizeDelta; r.anchorMax = sr.anchorMax; }
            Transform t = g.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            map[st] = t;
            foreach (var c in src.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var child in st.children) CopyTree(child.gameObject, t, map);
        }
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool stand = t.Assembly == typeof(Host).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (stand || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }
        /// <summary>As a scene object is loaded: serialized fields left null get an empty string, array, list or object.</summary>
        internal static void FillSerialized(object o, int depth)
        {
            for (Type t = o.GetType(); depth < 7 && t != null && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly || !Serializable(f.FieldType) || f.GetValue(o) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType || ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object n = Activator.CreateInstance(ft);
                        FillSerialized(n, depth + 1);
                        f.SetValue(o, n);
                    }
                }
        }
        static bool Serializable(Type t)
        {
            // Arrays and List<> are accepted at any depth, so a jagged array or a list of lists
            // counts as serializable and is copied on Instantiate. Unity does not serialize nested
            // arrays or lists.
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.IsValueType && t.Assembly == typeof(Host).Assembly || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
        }
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            var o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsArray)
            {
                var a = (Array)v; var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) n.Add(CopyValue(x, map));
                return n;
            }
            if (t.IsClass && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate))
            {
                // As Unity deserializes: the constructor runs, then the serialized fields are copied.
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                bool stand = t.Assembly == typeof(Host).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (stand || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
                        f.SetValue(n, CopyValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }

        // ---- scenes ----
        internal static void LoadNow(string name)
        {
            foreach (var g in Live().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
            SceneManager.active = new Scene(name);
            Time.timeSinceLevelLoad = 0;
            loading++;
            try { SceneManager.Loaded(); }
            finally { loading--; }
            WakeSleeping();
            // The argument is always 0 here, while Unity passes the loaded scene's build index to
            // OnLevelWasLoaded.
            foreach (var c in Behaviours()) Call(c, "OnLevelWasLoaded", 0);
        }

        // ---- physics and mouse ----
        static List<Collider2D> Colliders()
        {
            return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
        }
        internal static Collider2D[] At(Vector2 p) { return Colliders().Where(c => c.Covers(p)).ToArray(); }
        static void Contacts()
        {
            var cs = Colliders();
            var now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider2D a = cs[i], b = cs[j];
                    // Only enter messages and trigger exits are sent, and no body is moved. Unity
                    // also sends OnCollisionExit2D, OnCollisionStay2D and OnTriggerStay2D, and
                    // resolves the collision physically.
                    if (a.gameObject == b.gameObject || !a.GetComponent<Rigidbody2D>() && !b.GetComponent<Rigidbody2D>() || !a.Overlaps(b)) continue;
                    var pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    if (a.isTrigger || b.isTrigger) { a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver); b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver); }
                    else
                    {
                        // The contact point given to Collision2D is the midpoint of the two
                        // transforms' positions. Unity reports points on the colliders' surfaces.
                        Vector2 p = ((Vector2)a.transform.position + (Vector2)b.transform.position) / 2;
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(b.gameObject, p), SendMessageOptions.DontRequireReceiver);
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(a.gameObject, p), SendMessageOptions.DontRequireReceiver);
                    }
                }
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                pair.Item1.gameObject.SendMessage("OnTriggerExit2D", pair.Item2, SendMessageOptions.DontRequireReceiver);
                pair.Item2.gameObject.SendMessage("OnTriggerExit2D", pair.Item1, SendMessageOptions.DontRequireReceiver);
            }
            touching = now;
        }
        static void MouseMessages()
        {
            // The nearest collider, the later one on a tie; a Graphic with raycastTarget off lets the pointer through.
            var under = At(mousePosition).Where(c => { var g = c.GetComponent<UI.Graphic>(); return g == null || g.raycastTarget; })
                .OrderBy(c => c.transform.position.z).ThenByDescending(c => objects.IndexOf(c.gameObject)).FirstOrDefault();
            // Messages are sent only when the hovered collider changes. Unity also sends
            // OnMouseOver on every frame while the pointer stays over a collider.
            if (under != hovered)
            {
                if (hovered) hovered.gameObject.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
                hovered = under;
                if (under) under.gameObject.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
            }
            if (down.Contains("mouse 0"))
            {
                pressed = hovered;
                if (pressed) pressed.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            else if (keys.Contains("mouse 0") && pressed) pressed.gameObject.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
            // Only OnMouseUp is sent on release. Unity also sends OnMouseUpAsButton when the
            // button is released over the same collider it was pressed on.
            if (up.Contains("mouse 0") && pressed) { pressed.gameObject.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver); pressed = null; }
        }
    }
}
