// Stand-in for DOTween (DG.Tweening), written from this game's calls: the shortcut tweens on Transform
// (move, rotate, look-at, scale, punch, shake), Camera, AudioSource and AudioMixer, and DOKill on any component.
// A shortcut's target is the object it animates; it writes that object's property on every step, from the value
// captured when the tween starts (after its delay).
using System;
using DG.Tweening.Plugins;
using UnityEngine;
using UnityEngine.Audio;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        // ---- helpers ----
        static Tweener V3(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool snapping) =>
            DOTween.To(() => get(), v => set(snapping ? Round(v) : v), end, duration).SetTarget(target);

        static Tweener F(object target, Func<float> get, Action<float> set, float end, float duration) =>
            DOTween.To(() => get(), v => set(v), end, duration).SetTarget(target);

        static Vector3 Round(Vector3 v) => new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z));
        static Vector3 With(Vector3 v, int axis, float f) { v[axis] = f; return v; }
        static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Mul(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

        // A tween along offsets from the start value: points[0] and points[^1] are zero, evenly spaced in time.
        internal static Tweener Offsets(object target, float duration, Func<Vector3[]> makePoints,
            Func<Vector3> get, Action<Vector3> set)
        {
            Vector3 start = default; Vector3[] pts = null;
            var tw = new CoreTweener { duration = duration, target = target, ease = Ease.Linear };
            tw.setup = _ => { start = get(); pts = makePoints(); };
            tw.apply = k => set(Values.Add(start, PathAt(pts, k)));
            return tw;
        }

        static Vector3 PathAt(Vector3[] pts, float k)
        {
            if (k <= 0f) return pts[0];
            if (k >= 1f) return pts[pts.Length - 1];
            // Here k is split evenly across the segments. With 4 points and k = 0.5, f = 1.5,
            // which is halfway from pts[1] to pts[2]. DOTween's shake and punch instead give each
            // later segment a longer share of the duration.
            float f = k * (pts.Length - 1);
            int i = (int)f;
            return Values.Lerp(pts[i], pts[i + 1], f - i);
        }

        // Random directions, each turned back from the last by up to `randomness` degrees, shrinking to zero if fadeOut.
        internal static Vector3[] ShakePoints(float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            int n = Math.Max(2, (int)Math.Round(vibrato * duration));
            var pts = new Vector3[n + 2];
            Vector3 dir = UnityEngine.Random.onUnitSphere;
            for (int i = 0; i < n; i++)
            {
                if (i > 0)
                {
                    Vector3 back = Mul(dir, -1f);
                    dir = Quaternion.AngleAxis(UnityEngine.Random.Range(-randomness, randomness), UnityEngine.Random.onUnitSphere) * back;
                }
                float decay = fadeOut ? 1f - (float)i / n : 1f;
                pts[i + 1] = Mul(Scale(dir, strength), decay);
            }
            return pts;
        }

        // Back and forth around the start: the punch, then opposite swings scaled by elasticity, shrinking to zero.
        internal static Vector3[] PunchPoints(float duration, Vector3 punch, int vibrato, float elasticity)
        {
            int n = Math.Max(2, (int)Math.Round(vibrato * duration));
            var pts = new Vector3[n + 2];
            for (int i = 0; i < n; i++)
                pts[i + 1] = Mul(punch, (1f - (float)i / n) * (i % 2 == 0 ? 1f : -Mathf.Clamp01(elasticity)));
            return pts;
        }

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
            return d;
        }

        static Tweener Rotate(Transform t, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            var tw = new CoreTweener { duration = duration, target = t };
            Vector3 s = default, e = default, applied = default;
            tw.setup = self =>
            {
                applied = Vector3.zero;
                if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) return;
                s = local ? t.localEulerAngles : t.eulerAngles;
                e = self.isRelative ? Values.Add(s, endValue) : endValue;
                if (mode == RotateMode.Fast)
                    e = new Vector3(s.x + DeltaAngle(s.x, e.x), s.y + DeltaAngle(s.y, e.y), s.z + DeltaAngle(s.z, e.z));
            };
            tw.apply = k =>
            {
                if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
                {
                    // Adds the part of the rotation not applied yet, so other changes to the rotation are kept.
                    Vector3 d = Mul(endValue, k);
                    Quaternion step = Quaternion.Euler(d.x - applied.x, d.y - applied.y, d.z - applied.z);
                    applied = d;
                    Quaternion r = local ? t.localRotation : t.rotation;
                    r = mode == RotateMode.LocalAxisAdd ? r * step : step * r;
                    if (local) t.localRotation = r; else t.rotation = r;
                }
                else
                {
                    Quaternion q = Quaternion.Euler(Values.Lerp(s, e, k));
                    if (local) t.localRotation = q; else t.rotation = q;
                }
            };
            return tw;
        }

        // ---- Transform ----
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, false, 0, endValue, duration, snapping);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, false, 1, endValue, duration, snapping);
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, false, 2, endValue, duration, snapping);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, true, 0, endValue, duration, snapping);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, true, 1, endValue, duration, snapping);
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, true, 2, endValue, duration, snapping);

        static Tweener MoveAxis(Transform t, bool local, int axis, float end, float duration, bool snapping) =>
            F(t, () => (local ? t.localPosition : t.position)[axis], f =>
            {
                if (snapping) f = MathF.Round(f);
                if (local) t.localPosition = With(t.localPosition, axis, f); else t.position = With(t.position, axis, f);
            }, end, duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, false, endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, true, endValue, duration, mode);

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion s = default;
            var tw = new CoreTweener { duration = duration, target = target };
            tw.setup = _ => s = target.rotation;
            tw.apply = k => target.rotation = Quaternion.SlerpUnclamped(s, endValue, k);
            return tw;
        }

        // Turns the transform to face `towards` (a world position), with world up as up.
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion s = default, e = default;
            var tw = new CoreTweener { duration = duration, target = target };
            tw.setup = _ =>
            {
                s = target.rotation;
                Vector3 p = target.position, d = new Vector3(towards.x - p.x, towards.y - p.y, towards.z - p.z);
                e = d.x * d.x + d.y * d.y + d.z * d.z > 1e-12f ? Quaternion.LookRotation(d, Vector3.up) : s;
            };
            tw.apply = k => target.rotation = Quaternion.SlerpUnclamped(s, e, k);
            return tw;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            V3(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            V3(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration, false);
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) => ScaleAxis(target, 0, endValue, duration);
        public static Tweener DOScaleY(this Transform target, float endValue, float duration) => ScaleAxis(target, 1, endValue, duration);
        public static Tweener DOScaleZ(this Transform target, float endValue, float duration) => ScaleAxis(target, 2, endValue, duration);

        static Tweener ScaleAxis(Transform t, int axis, float end, float duration) =>
            F(t, () => t.localScale[axis], f => t.localScale = With(t.localScale, axis, f), end, duration);

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) =>
            Offsets(target, duration, () => PunchPoints(duration, punch, vibrato, elasticity),
                () => target.localPosition, v => target.localPosition = snapping ? Round(v) : v);
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Offsets(target, duration, () => PunchPoints(duration, punch, vibrato, elasticity),
                () => target.localScale, v => target.localScale = v);
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            RotationOffsets(target, duration, () => PunchPoints(duration, punch, vibrato, elasticity));

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            target.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            Offsets(target, duration, () => ShakePoints(duration, strength, vibrato, randomness, fadeOut),
                () => target.localPosition, v => target.localPosition = snapping ? Round(v) : v);
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            target.DOShakeRotation(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            RotationOffsets(target, duration, () => ShakePoints(duration, strength, vibrato, randomness, fadeOut));
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            target.DOShakeScale(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            Offsets(target, duration, () => ShakePoints(duration, strength, vibrato, randomness, fadeOut),
                () => target.localScale, v => target.localScale = v);

        // Euler offsets applied on top of the start local rotation.
        static Tweener RotationOffsets(Transform t, float duration, Func<Vector3[]> makePoints)
        {
            Quaternion start = default;
            return Offsets(t, duration, () => { start = t.localRotation; return makePoints(); },
                () => Vector3.zero, v => t.localRotation = start * Quaternion.Euler(v));
        }

        // ---- Camera, audio ----
        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration) =>
            F(target, () => target.fieldOfView, v => target.fieldOfView = v, endValue, duration);

        // Shakes the camera's transform in its local x/y plane.
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            // The offsets go onto localPosition along the parent's axes, whereas DOTween turns
            // them by the camera's rotation so the shake stays in the camera's view plane.
            Transform t = target.transform;
            return Offsets(target, duration, () => ShakePoints(duration, new Vector3(strength, strength, 0f), vibrato, randomness, fadeOut),
                () => t.localPosition, v => t.localPosition = v);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration) =>
            F(target, () => target.volume, v => target.volume = Mathf.Clamp01(v), endValue, duration);
        public static Tweener DOPitch(this AudioSource target, float endValue, float duration) =>
            F(target, () => target.pitch, v => target.pitch = v, endValue, duration);

        // Tweens an exposed mixer parameter.
        public static Tweener DOSetFloat(this AudioMixer target, string floatName, float endValue, float duration) =>
            F(target, () => target.GetFloat(floatName, out float v) ? v : 0f, v => target.SetFloat(floatName, v), endValue, duration);

        // ---- kill by target ----
        // Kills the tweens whose target (or id) is this object; returns how many.
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
