// Stand-in for Unity's Transform and RectTransform: the hierarchy (children in order, Find by path, IsChildOf,
// sibling order) and RectTransform's rect, anchors, offsets, world corners and InverseTransformPoint, computed
// through the parents as Unity does, without rotation or scale. No layout pass runs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition;

        public Transform parent
        {
            get => m_parent;
            set => SetParent(value);
        }

        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];

        public virtual Vector3 localPosition
        {
            get => m_localPosition;
            set => m_localPosition = value;
        }

        public Vector3 position => m_parent == null ? localPosition : m_parent.position + localPosition;

        public Vector3 InverseTransformPoint(Vector3 worldPosition) => worldPosition - position;

        // Positions stay local: the project always passes worldPositionStays = false.
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (newParent == m_parent) return;
            bool was = gameObject.activeInHierarchy;
            m_parent?.m_children.Remove(this);
            m_parent = newParent;
            newParent?.m_children.Add(this);
            EngineLoop.OnActiveChanged(gameObject, was);
        }

        public void SetAsLastSibling()
        {
            // A root transform keeps its place here, whereas Unity moves it to the end of the
            // scene's root objects.
            if (m_parent == null) return;
            m_parent.m_children.Remove(this);
            m_parent.m_children.Add(this);
        }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.m_parent)
            {
                if (t == other) return true;
            }
            return false;
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_children)
                {
                    if (child.name == part) { next = child; break; }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator() => new List<Transform>(m_children).GetEnumerator();

        internal string GetPath() => m_parent == null ? name : m_parent.GetPath() + "/" + name;
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }

        private bool IsRootCanvas => m_parent == null && gameObject.GetComponent<Canvas>() != null;

        private Vector2 Size
        {
            get
            {
                if (IsRootCanvas) return new Vector2(Screen.width, Screen.height);
                Rect parentRect = ParentRect;
                return new Vector2(parentRect.width * (anchorMax.x - anchorMin.x), parentRect.height * (anchorMax.y - anchorMin.y)) + sizeDelta;
            }
        }

        private Rect ParentRect => m_parent is RectTransform parentRt ? parentRt.rect : new Rect(0f, 0f, 0f, 0f);

        // The rect in this transform's own space, its origin at the pivot.
        public Rect rect
        {
            get
            {
                Vector2 size = Size;
                Vector2 p = IsRootCanvas ? new Vector2(0.5f, 0.5f) : pivot;
                return new Rect(-p.x * size.x, -p.y * size.y, size.x, size.y);
            }
        }

        // Where the pivot lies in the parent's space: the anchor reference point plus anchoredPosition.
        public override Vector3 localPosition
        {
            get
            {
                if (IsRootCanvas) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
                Rect parentRect = ParentRect;
                Vector2 reference = parentRect.min + Vector2.Scale(parentRect.size, Vector2.Lerp(anchorMin, anchorMax, pivot));
                return reference + anchoredPosition;
            }
            // Setting this moves only anchoredPosition and drops z, and the getter always gives z
            // as 0, whereas Unity keeps a RectTransform's z.
            set => anchoredPosition += (Vector2)(value - localPosition);
        }

        // Bottom-left, top-left, top-right, bottom-right, in world space.
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            Vector3 p = position;
            corners[0] = new Vector3(p.x + r.xMin, p.y + r.yMin, p.z);
            corners[1] = new Vector3(p.x + r.xMin, p.y + r.yMax, p.z);
            corners[2] = new Vector3(p.x + r.xMax, p.y + r.yMax, p.z);
            corners[3] = new Vector3(p.x + r.xMax, p.y + r.yMin, p.z);
        }
    }
}
