// Stand-in for DOTween (DG.Tweening), written from this game's calls: the UI shortcut tweens (Graphic/Image/TMP text
// colour and fade, Image fill and gradient, CanvasGroup fade, RectTransform anchored position and size, Slider value).
using DG.Tweening.Plugins;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            DOTween.To(() => target.color, c => target.color = c, endValue, duration).SetTarget(target);

        // Alpha only: the colour's r, g, b are read fresh on each step.
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            F(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            F(target, () => target.fillAmount, v => target.fillAmount = Mathf.Clamp01(v), Mathf.Clamp01(endValue), duration);

        // Goes through the gradient's colour keys in turn, each segment taking its share of the duration.
        public static Sequence DOGradientColor(this Image target, Gradient gradient, float duration)
        {
            var s = DOTween.Sequence();
            s.SetTarget(target);
            float prev = 0f;
            foreach (var key in gradient.colorKeys)
            {
                // Each segment runs from the previous key's time. So a first key at time 0 becomes
                // a zero-length tween, and a last key before time 1 leaves the sequence shorter
                // than duration. DOTween sets a time-0 first colour at once and stretches the last
                // segment to fill the duration.
                float seg = (key.time - prev) * duration;
                prev = key.time;
                s.Append(target.DOColor(key.color, seg < 0f ? 0f : seg).SetEase(Ease.Linear));
            }
            return s;
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            F(target, () => target.alpha, v => target.alpha = v, endValue, duration);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.anchoredPosition, v => target.anchoredPosition = snapping ? Round2(v) : v, endValue, duration).SetTarget(target);
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            F(target, () => target.anchoredPosition.x, f => target.anchoredPosition = new Vector2(snapping ? Mathf.Round(f) : f, target.anchoredPosition.y), endValue, duration);
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            F(target, () => target.anchoredPosition.y, f => target.anchoredPosition = new Vector2(target.anchoredPosition.x, snapping ? Mathf.Round(f) : f), endValue, duration);

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.sizeDelta, v => target.sizeDelta = snapping ? Round2(v) : v, endValue, duration).SetTarget(target);

        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) =>
            Offsets(target, duration, () => PunchPoints(duration, new Vector3(punch.x, punch.y, 0f), vibrato, elasticity),
                () => target.anchoredPosition, v => target.anchoredPosition = snapping ? Round2(v) : (Vector2)v);

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false) =>
            F(target, () => target.value, v => target.value = snapping ? Mathf.Round(v) : v, endValue, duration);

        static Vector2 Round2(Vector2 v) => new Vector2(Mathf.Round(v.x), Mathf.Round(v.y));
    }
}
