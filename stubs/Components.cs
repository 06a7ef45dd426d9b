// Stand-in for Unity: assets, camera, audio, renderers, plain 2D colliders, attributes and GUI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }
    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Color[] GetPixels(int x, int y, int w, int h)
        {
            var r = new Color[w * h];
            for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = pixels[(y + j) * width + x + i];
            return r;
        }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public void Apply() { }
    }
    public class Sprite : Object
    {
        Texture2D tex;
        /// <summary>
        /// Every sprite here gets a blank 1×1 texture on first read. In Unity the texture is the
        /// one the sprite was made from.
        /// </summary>
        public Texture2D texture { get { return tex ?? (tex = new Texture2D(1, 1) { name = name }); } }
    }
    public class AudioClip : Object
    {
        /// <summary>Seconds; a placeholder clip lasts one second unless the host says otherwise.</summary>
        public float length { get; set; } = 1;
    }
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Color32[] colors32 = new Color32[0];
        List<int[]> subMeshes = new List<int[]> { new int[0] };
        public int subMeshCount { get { return subMeshes.Count; } set { while (subMeshes.Count < value) subMeshes.Add(new int[0]); } }
        public int[] GetTriangles(int submesh) { return (int[])subMeshes[submesh].Clone(); }
        public void SetTriangles(int[] triangles, int submesh) { subMeshCount = submesh + 1; subMeshes[submesh] = (int[])triangles.Clone(); }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        /// <summary>Straight lines between the keys, flat past the ends.</summary>
        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return 0;
            var k = keys.OrderBy(x => x.time).ToArray();
            if (t <= k[0].time) return k[0].value;
            for (int i = 1; i < k.Length; i++)
                if (t <= k[i].time) return k[i - 1].value + (k[i].value - k[i - 1].value) * (t - k[i - 1].time) / (k[i].time - k[i - 1].time);
            return k[k.Length - 1].value;
        }
    }

    /// <summary>Screen, viewport and world are one: a world unit is a screen pixel.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// This returns any Camera found, whereas Unity's Camera.main returns only a camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        /// <summary>
        /// length is always 1 here, while in Unity it is the state's duration in seconds.
        /// </summary>
        public float length { get { return 1; } }
        public bool IsName(string name) { return state == name; }
    }
    public class Renderer : Component
    {
        public bool enabled = true;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }
    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }
    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }
    /// <summary>Keeps its clip, volume, loop and time; plays until the clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; time = 0; }
        public void Pause() { isPlaying = false; }
        internal void Tick(float dt)
        {
            if (!isPlaying || !clip) return;
            time += dt;
            if (time < clip.length) return;
            if (loop) time -= clip.length; else { isPlaying = false; time = 0; }
        }
    }

    // ---- plain 2D physics ----
    public class Collider : Component { }
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }
    /// <summary>Covers a unit box around its object (scaled with it) unless a subclass says otherwise.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2); } }
        internal virtual float Radius { get { return 0; } }
        internal Vector2 Center { get { return (Vector2)transform.position + offset; } }
        internal bool Covers(Vector2 p)
        {
            if (Radius > 0) return (p - Center).magnitude <= Radius;
            Vector2 h = Half, d = p - Center;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y;
        }
        internal bool Overlaps(Collider2D o)
        {
            if (Radius > 0 && o.Radius > 0) return (Center - o.Center).magnitude <= Radius + o.Radius;
            Vector2 a = Radius > 0 ? new Vector2(Radius, Radius) : Half, b = o.Radius > 0 ? new Vector2(o.Radius, o.Radius) : o.Half, d = Center - o.Center;
            return Math.Abs(d.x) <= a.x + b.x && Math.Abs(d.y) <= a.y + b.y;
        }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); } }
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius { get { return radius * Math.Abs(transform.lossyScale.x); } }
    }
    /// <summary>
    /// It has no points, so it covers the unit box from Collider2D, unlike Unity's polygon shape.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        /// <summary>
        /// The velocity changes at once by force / mass. Unity instead applies the force during the
        /// next physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force / mass; }
    }
    public class Joint2D : Behaviour { }
    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 connectedAnchor;
    }
    public class SpringJoint2D : AnchoredJoint2D { }
    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }
    public class Collision2D
    {
        internal Collision2D(GameObject other, Vector2 at) { gameObject = other; contacts = new[] { new ContactPoint2D { point = at } }; }
        public GameObject gameObject { get; private set; }
        public ContactPoint2D[] contacts { get; private set; }
    }
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }
    public static class Physics2D
    {
        /// <summary>With a zero direction, the colliders that cover the point.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored, so only colliders covering the origin are returned. Unity
            // casts along the direction.
            return Host.At(origin).Select(c => new RaycastHit2D { collider = c }).ToArray();
        }
    }

    // ---- attributes ----
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    public class DisallowMultipleComponent : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class MultilineAttribute : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type t) { }
        public RequireComponent(Type t, Type t2) { }
    }

    // ---- immediate-mode GUI: draws nothing ----
    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }
    public class GUILayoutOption { }
    public static class GUILayout
    {
        public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] options) { return scroll; }
        public static void EndScrollView() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
    }
    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
