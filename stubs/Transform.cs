// Stand-in for Unity: Transform and RectTransform, a plain parent/child hierarchy with real positions.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public Transform FindChild(string n) { return children.FirstOrDefault(c => c.name == n); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                rotation = rot; position = pos;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (!wasActive && gameObject.activeInHierarchy) Host.Activate(gameObject);
            else if (wasActive && !gameObject.activeInHierarchy)
                foreach (var g in SelfAndChildren()) Host.Deactivated(g);
        }
        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 d = Quaternion.Inverse(parentT.rotation) * (value - parentT.position), s = parentT.lossyScale;
                localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(Vector3 t, Space space) { position += space == Space.Self ? rotation * t : t; }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        internal IEnumerable<GameObject> SelfAndChildren()
        {
            yield return gameObject;
            foreach (var c in children.ToList())
                foreach (var g in c.SelfAndChildren()) yield return g;
        }

        /// <summary>UI objects carry a RectTransform in place of the Transform.</summary>
        internal void ToRect()
        {
            if (this is RectTransform) return;
            var r = new RectTransform { gameObject = gameObject, parentT = parentT, children = children, localPosition = localPosition, localRotation = localRotation, localScale = localScale };
            foreach (var c in children) c.parentT = r;
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = r;
            gameObject.components[0] = r;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Size comes from sizeDelta alone in this stub. In Unity, the rect size is sizeDelta plus
        /// the anchors' spread times the parent's size, and the pivot places the rectangle instead
        /// of always centring it.
        /// </summary>
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition
        {
            // This reads and writes localPosition whatever the anchors are. In Unity it is
            // measured from the anchor reference point, so the two differ once the anchors move
            // off the parent's pivot.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        /// <summary>The rectangle in local space, centred on the pivot.</summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}
