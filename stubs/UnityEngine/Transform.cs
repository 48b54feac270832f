// Stand-in for Unity's UnityEngine.Transform and RectTransform: parent/children order, Find by path,
// local position and scale (no rotation), and the RectTransform anchor/pivot/size math done plainly.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        public Vector3 localScale = Vector3.one;

        public virtual Vector3 localPosition { get => localPos; set => localPos = value; }

        public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);

        public Vector3 position
        {
            get => parentField == null ? localPosition : parentField.position + Vector3.Scale(parentField.lossyScale, localPosition);
            set => localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
        }

        public Vector3 InverseTransformPoint(Vector3 point) => Divide(point - position, lossyScale);
        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        /// <summary>
        /// Setting parent here logs nothing, while Unity warns when a RectTransform's parent is set
        /// through this property instead of SetParent.
        /// </summary>
        public Transform parent { get => parentField; set => SetParent(value); }
        public Transform root => parentField == null ? this : parentField.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Enumeration walks a snapshot of the children, so reparenting inside a foreach still
        /// visits every child, whereas Unity's live enumeration can skip some.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentField) return;
            var world = position;
            var scale = lossyScale;
            var oldScene = gameObject.RootScene;
            SetParentInternal(p);
            if (p == null && oldScene != null) { gameObject.sceneData = oldScene; oldScene.Roots.Add(gameObject); }
            if (worldPositionStays)
            {
                position = world;
                localScale = p == null ? scale : Divide(scale, p.lossyScale);
            }
            gameObject.RefreshActive();
        }

        // Moves this transform under p (or detaches it from everything when p is null); no messages.
        internal void SetParentInternal(Transform p)
        {
            for (var t = p; t != null; t = t.parentField)
                if (t == this) { Debug.LogError("Cannot parent a transform under its own child."); return; }
            if (parentField != null) parentField.children.Remove(this);
            else gameObject.sceneData?.Roots.Remove(gameObject);
            gameObject.sceneData = null;
            parentField = p;
            p?.children.Add(this);
        }

        List<GameObject> Siblings => parentField != null ? null : gameObject.sceneData?.Roots;

        public int GetSiblingIndex() => parentField != null ? parentField.children.IndexOf(this) : Siblings?.IndexOf(gameObject) ?? 0;

        public void SetSiblingIndex(int index)
        {
            if (parentField != null)
            {
                parentField.children.Remove(this);
                parentField.children.Insert(System.Math.Clamp(index, 0, parentField.children.Count), this);
            }
            else if (Siblings is List<GameObject> roots)
            {
                roots.Remove(gameObject);
                roots.Insert(System.Math.Clamp(index, 0, roots.Count), gameObject);
            }
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        internal virtual void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        float z;

        Rect ParentRect => parentField is RectTransform p ? p.rect : default;

        public Rect rect
        {
            get
            {
                var ps = ParentRect.size;
                float w = ps.x * (anchorMax.x - anchorMin.x) + sizeDelta.x;
                float h = ps.y * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        // Where the pivot sits, in the parent's space, when anchoredPosition is zero.
        Vector2 AnchorReference
        {
            get
            {
                var pr = ParentRect;
                return new Vector2(pr.x + pr.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
                                   pr.y + pr.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
            }
        }

        public override Vector3 localPosition
        {
            get { var a = AnchorReference + anchoredPosition; return new Vector3(a.x, a.y, z); }
            set { anchoredPosition = new Vector2(value.x, value.y) - AnchorReference; z = value.z; }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var ps = ParentRect.size;
            if (axis == Axis.Horizontal) sizeDelta.x = size - ps.x * (anchorMax.x - anchorMin.x);
            else sizeDelta.y = size - ps.y * (anchorMax.y - anchorMin.y);
        }

        internal override void CopyFrom(Transform t)
        {
            if (t is RectTransform r)
            {
                anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot;
                anchoredPosition = r.anchoredPosition; sizeDelta = r.sizeDelta; z = r.z;
                localScale = r.localScale;
            }
            else base.CopyFrom(t);
        }
    }
}
