// Stand-in for the engine's UI module: RectTransform (a Transform with anchors, pivot and size, whose
// anchoredPosition is read from and written to localPosition), Canvas, CanvasGroup, and Screen, a fixed
// phone-sized screen that the host and the tests may set.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        private Vector2 min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f), pivotValue = new Vector2(0.5f, 0.5f);
        private Vector2 size = new Vector2(100f, 100f);

        private RectTransform() { }

        // Setting anchors, pivot or size keeps anchoredPosition, as the engine does.
        public Vector2 anchorMin { get => min; set => Set(ref min, value, true); }
        public Vector2 anchorMax { get => max; set => Set(ref max, value, true); }
        public Vector2 pivot { get => pivotValue; set => Set(ref pivotValue, value, false); }
        public Vector2 sizeDelta { get => size; set => Set(ref size, value, true); }

        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorReference;
            set { Vector2 p = AnchorReference + value; localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }

        // The lower-left and upper-right corners, measured from their anchors.
        public Vector2 offsetMin
        {
            get => anchoredPosition - size * pivotValue;
            set { Vector2 d = value - offsetMin; sizeDelta = size - d; anchoredPosition += d * (Vector2.one - pivotValue); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + size * (Vector2.one - pivotValue);
            set { Vector2 d = value - offsetMax; sizeDelta = size + d; anchoredPosition += d * pivotValue; }
        }

        public Rect rect
        {
            get
            {
                Vector2 s = parent is RectTransform p ? p.rect.size * (max - min) + size
                    : GetComponent<Canvas>() != null ? new Vector2(Screen.width, Screen.height) : size;
                return new Rect(-pivotValue.x * s.x, -pivotValue.y * s.y, s.x, s.y);
            }
        }

        // Where the pivot sits in the parent's space when anchoredPosition is zero.
        private Vector2 AnchorReference
        {
            get
            {
                if (!(parent is RectTransform p)) return Vector2.zero;
                Rect r = p.rect;
                return r.position + r.size * (min + (max - min) * pivotValue);
            }
        }

        private void Set(ref Vector2 field, Vector2 value, bool resizes)
        {
            if (field.Equals(value)) return;
            Vector2 kept = anchoredPosition;
            field = value;
            anchoredPosition = kept;
            if (resizes) DimensionsChanged();
        }

        // The engine tells the behaviours of the object, and of the children stretched over it, that the
        // rect changed.
        private void DimensionsChanged()
        {
            if (!gameObject.InScene || !gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
                if (m.isActiveAndEnabled) MonoBehaviour.Invoke(m, "OnRectTransformDimensionsChange");
            foreach (Transform child in children.ToArray())
                if (child is RectTransform r && !r.min.Equals(r.max)) r.DimensionsChanged();
        }

        // Adding a RectTransform puts it in the place of the object's plain Transform, with the same
        // parent, sibling index, children and local values.
        internal static RectTransform Replace(GameObject go)
        {
            Transform old = go.transform;
            if (old is RectTransform existing) return existing;
            var rect = new RectTransform();
            rect.Attach(go);
            old.CopyLocalTo(rect);
            Transform parent = old.parent;
            int index = old.GetSiblingIndex();
            old.SetParentRaw(null);
            if (parent != null) { rect.SetParentRaw(parent); rect.SetSiblingIndex(index); }
            foreach (Transform child in old.children.ToArray()) child.SetParentRaw(rect);
            go.components[0] = rect;
            old.isDestroyed = true;
            return rect;
        }

        // Instantiate: the copy of the object gets a RectTransform with the same anchors, pivot and size.
        internal void CopyRectTo(GameObject copy)
        {
            RectTransform r = Replace(copy);
            r.min = min; r.max = max; r.pivotValue = pivotValue; r.size = size;
        }
    }

    // Records which RectTransform values a layout component drives (an editor matter); nothing to keep.
    public struct DrivenRectTransformTracker { }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public static class Screen
    {
        private static Rect? safe;
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        // The part clear of notches and rounded corners: the whole screen unless the host sets one.
        public static Rect safeArea { get => safe ?? new Rect(0, 0, width, height); set => safe = value; }
    }
}
