// Stand-in for UnityEngine (Unity's engine API, UI module), written from this game's calls: RectTransform (anchors,
// pivot, sizeDelta, anchoredPosition, rect, corners) and RectTransformUtility.ScreenPointToWorldPointInRectangle.
using System.Collections.Generic;

namespace UnityEngine
{
    // The rectangle's placement: the anchors are fractions of the parent's rect, sizeDelta is the size beyond the
    // anchors' span, the pivot is the fraction of the own rect that sits at localPosition. anchoredPosition is read from
    // localPosition (so position and anchoredPosition always agree); changing the anchors, pivot or size keeps the
    // anchoredPosition of this rect and of the rects below it, as Unity's layout does.
    public class RectTransform : Transform
    {
        Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        Vector2 _sizeDelta = new Vector2(100f, 100f);
        Vector2 _pivot = new Vector2(0.5f, 0.5f);

        public RectTransform() { }

        public Vector2 anchorMin { get => _anchorMin; set => KeepingPositions(() => _anchorMin = value); }
        public Vector2 anchorMax { get => _anchorMax; set => KeepingPositions(() => _anchorMax = value); }
        public Vector2 pivot { get => _pivot; set => KeepingPositions(() => _pivot = value); }
        public Vector2 sizeDelta { get => _sizeDelta; set => KeepingPositions(() => _sizeDelta = value); }

        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorReference();
            set
            {
                Vector2 r = AnchorReference();
                localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z);
            }
        }

        // The own rect in local space: its pivot point is the origin.
        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }

        // Bottom-left, top-left, top-right, bottom-right.
        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        RectTransform ParentRect => parent as RectTransform;

        // A rect under another rect spans its anchors over the parent's rect; a root rect is the screen, except a
        // world-space canvas, which is its sizeDelta.
        Vector2 Size()
        {
            RectTransform p = ParentRect;
            if (p != null) return Vector2.Scale(p.rect.size, _anchorMax - _anchorMin) + _sizeDelta;
            Canvas canvas = GetComponent<Canvas>();
            if (canvas != null && canvas.renderMode == RenderMode.WorldSpace) return _sizeDelta;
            return new Vector2(Screen.width, Screen.height);
        }

        // Where localPosition sits when anchoredPosition is zero: the pivot's place between the anchors.
        Vector2 AnchorReference()
        {
            RectTransform p = ParentRect;
            if (p == null) return Vector2.zero;
            Rect pr = p.rect;
            Vector2 a = new Vector2(_anchorMin.x + _pivot.x * (_anchorMax.x - _anchorMin.x),
                                    _anchorMin.y + _pivot.y * (_anchorMax.y - _anchorMin.y));
            return pr.min + Vector2.Scale(pr.size, a);
        }

        void KeepingPositions(System.Action change)
        {
            var kept = new List<(RectTransform rt, Vector2 pos)>();
            Collect(this, kept);
            change();
            foreach (var (rt, pos) in kept) rt.anchoredPosition = pos;
        }

        static void Collect(RectTransform rt, List<(RectTransform, Vector2)> into)
        {
            into.Add((rt, rt.anchoredPosition));
            for (int i = 0; i < rt.childCount; i++)
                if (rt.GetChild(i) is RectTransform child) Collect(child, into);
        }
    }

    public static class RectTransformUtility
    {
        // The point where the screen point's ray meets the rect's plane. Without a camera (an overlay canvas) screen
        // pixels are world x and y.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            Ray ray = cam == null
                ? new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward)
                : cam.ScreenPointToRay(screenPoint);
            Vector3 normal = rect.rotation * Vector3.back;
            float denom = Vector3.Dot(normal, ray.direction);
            if (Mathf.Abs(denom) < 1e-6f) return false;
            float distance = Vector3.Dot(normal, rect.position - ray.origin) / denom;
            if (distance < 0f) return false;
            worldPoint = ray.origin + ray.direction * distance;
            return true;
        }
    }
}
