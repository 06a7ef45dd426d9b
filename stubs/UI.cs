// Stand-in for Unity's UI: components hold their values; VertexHelper holds real vertices and triangles.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public class TextGenerator
    {
        public int fontSizeUsedForBestFit { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        /// <summary>
        /// These do nothing in this stub. Unity's SetAllDirty marks layout, vertices and material
        /// for rebuild, and Image.SetNativeSize resizes the rect to the sprite.
        /// </summary>
        public void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetNativeSize() { }
    }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
    public class Text : MaskableGraphic
    {
        TextGenerator generator = new TextGenerator();
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40;
        /// <summary>
        /// This reports resizeTextMaxSize whenever best fit is on, without measuring the text.
        /// Unity reports the size that actually fits the rect.
        /// </summary>
        public TextGenerator cachedTextGenerator { get { generator.fontSizeUsedForBestFit = resizeTextForBestFit ? resizeTextMaxSize : fontSize; return generator; } }
    }
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }
    public class Button : Selectable { }
    public class Toggle : Selectable
    {
        public bool isOn;
    }
    public class Scrollbar : Selectable
    {
        public float value;
        public float size = 0.2f;
    }
    public class InputField : Selectable
    {
        public string text = "";
    }
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public int constraintCount = 2;
    }

    public interface IMeshModifier
    {
        void ModifyMesh(Mesh mesh);
        void ModifyMesh(VertexHelper verts);
    }
    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public virtual void ModifyMesh(Mesh mesh)
        {
            var vh = new VertexHelper(mesh);
            ModifyMesh(vh);
            vh.FillMesh(mesh);
        }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>Vertices and the triangles over them, as a Graphic's mesh holds them.</summary>
    public class VertexHelper
    {
        List<UIVertex> verts = new List<UIVertex>();
        List<int> indices = new List<int>();
        public VertexHelper() { }
        public VertexHelper(Mesh m)
        {
            // Only positions and colours are copied. Unity's UIVertex also holds UVs, normals and
            // tangents, which its VertexHelper copies from the mesh.
            for (int i = 0; i < m.vertices.Length; i++)
                verts.Add(new UIVertex { position = m.vertices[i], color = i < m.colors32.Length ? m.colors32[i] : new Color32(255, 255, 255, 255) });
            indices.AddRange(m.GetTriangles(0));
        }
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) { verts.Add(v); }
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
        /// <summary>One vertex per triangle corner.</summary>
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(indices.Select(i => verts[i])); }
        public void AddUIVertexStream(List<UIVertex> stream, List<int> streamIndices)
        {
            int start = verts.Count;
            verts.AddRange(stream);
            indices.AddRange(streamIndices.Select(i => i + start));
        }
        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            int start = verts.Count;
            verts.AddRange(stream);
            indices.AddRange(Enumerable.Range(start, stream.Count));
        }
        public void FillMesh(Mesh m)
        {
            m.vertices = verts.Select(v => v.position).ToArray();
            m.colors32 = verts.Select(v => v.color).ToArray();
            m.SetTriangles(indices.ToArray(), 0);
        }
    }
}

namespace UnityStandardAssets.Utility
{
    using UnityEngine;
    /// <summary>Stand-in for Unity's Standard Assets AutoMoveAndRotate: turns its object at rotateDegreesPerSecond.</summary>
    public class AutoMoveAndRotate : MonoBehaviour
    {
        [System.Serializable]
        public class Vector3andSpace
        {
            public Vector3 value;
            public Space space = Space.Self;
        }
        /// <summary>
        /// There is no moveUnitsPerSecond, so nothing is translated, unlike the Standard Assets
        /// class.
        /// </summary>
        public Vector3andSpace rotateDegreesPerSecond = new Vector3andSpace();
        void Update()
        {
            Vector3 r = rotateDegreesPerSecond.value * Time.deltaTime;
            if (rotateDegreesPerSecond.space == Space.Self) transform.Rotate(r);
            else transform.rotation = Quaternion.Euler(r) * transform.rotation;
        }
    }
}
