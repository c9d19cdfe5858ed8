// Stand-in for UnityEngine.RectTransform: a Transform with the UI layout values (anchors, pivot, size).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        // The rectangle in local space: sizeDelta plus the part of the parent's rect spanned by the anchors.
        public Rect rect
        {
            get
            {
                float width = sizeDelta.x;
                float height = sizeDelta.y;
                if (parent is RectTransform p)
                {
                    Rect parentRect = p.rect;
                    width += (anchorMax.x - anchorMin.x) * parentRect.width;
                    height += (anchorMax.y - anchorMin.y) * parentRect.height;
                }
                return new Rect(-pivot.x * width, -pivot.y * height, width, height);
            }
        }

        internal override void CopyFrom(Transform source)
        {
            base.CopyFrom(source);
            if (source is RectTransform r)
            {
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
                pivot = r.pivot;
                sizeDelta = r.sizeDelta;
            }
        }
    }
}
