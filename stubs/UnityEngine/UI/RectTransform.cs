// Stand-in for UnityEngine's RectTransform and RectTransformUtility (the Unity engine is not here):
// anchors, pivot and size within the parent's rect. The anchored position is kept in localPosition
// (anchoredPosition is measured from the anchor reference point in the parent's rect).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 anchorMinValue = new Vector2(0.5f, 0.5f), anchorMaxValue = new Vector2(0.5f, 0.5f);
        Vector2 pivotValue = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchorMin { get { return anchorMinValue; } set { Vector2 a = anchoredPosition; anchorMinValue = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get { return anchorMaxValue; } set { Vector2 a = anchoredPosition; anchorMaxValue = value; anchoredPosition = a; } }
        public Vector2 pivot { get { return pivotValue; } set { Vector2 a = anchoredPosition; pivotValue = value; anchoredPosition = a; } }

        public Vector2 anchoredPosition
        {
            get { Vector2 r = AnchorReference(); return new Vector2(localPosition.x - r.x, localPosition.y - r.y); }
            set { Vector2 r = AnchorReference(); localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-pivotValue.x * size.x, -pivotValue.y * size.y, size.x, size.y);
            }
        }

        Vector2 Size()
        {
            var p = parent as RectTransform;
            if (p == null) return sizeDelta;
            Rect pr = p.rect;
            return new Vector2(sizeDelta.x + pr.width * (anchorMaxValue.x - anchorMinValue.x), sizeDelta.y + pr.height * (anchorMaxValue.y - anchorMinValue.y));
        }

        Vector2 AnchorReference()
        {
            var p = parent as RectTransform;
            if (p == null) return Vector2.zero;
            Rect pr = p.rect;
            float ax = anchorMinValue.x + (anchorMaxValue.x - anchorMinValue.x) * pivotValue.x;
            float ay = anchorMinValue.y + (anchorMaxValue.y - anchorMinValue.y) * pivotValue.y;
            return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
        }
    }

    public static class RectTransformUtility
    {
        // No canvas here is pixel perfect, so the point needs no snapping (as in Unity without pixelPerfect).
        public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) { return point; }
    }
}
