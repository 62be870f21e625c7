// Stand-in for DOTween (DG.Tweening), written from this game's calls: the DOTween static class, DOVirtual and the
// manager that advances the tweens from the engine loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        public static float defaultEasePeriod = 0f;
        public static bool defaultAutoKill = true;
        public static float timeScale = 1f;

        /// <summary>
        /// Each To overload returns a plain Tweener, while the library's DOTween.To returns a
        /// TweenerCore typed with its plugin options, so option calls such as SetOptions (for
        /// example float snapping) cannot be made on these tweens.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            TweenManager.Value(getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b);

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            TweenManager.Value(getter, setter, endValue, duration, (a, b, k) => (int)Math.Round(a + (b - a) * (double)k), (a, b) => a + b);

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            TweenManager.Value(getter, setter, endValue, duration, Values.Lerp, (a, b) => new Vector2(a.x + b.x, a.y + b.y));

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            TweenManager.Value(getter, setter, endValue, duration, Values.Lerp, Values.Add);

        public static Tweener To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration) =>
            TweenManager.Value(getter, setter, endValue, duration,
                (a, b, k) => new Vector4(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k, a.w + (b.w - a.w) * k),
                (a, b) => new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w));

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            TweenManager.Value(getter, setter, endValue, duration, Values.Lerp,
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));

        public static Sequence Sequence() => new Sequence();

        // Kills the (top-level) tweens whose target or id is targetOrId; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(targetOrId)) if (t.active) { t.KillTween(complete); n++; }
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(TweenManager.MatchAll)) if (t.active) { t.KillTween(complete); n++; }
            return n;
        }

        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(targetOrId))
                if (!t.isComplete && !t.Infinite) { t.CompleteTween(withCallbacks); n++; }
            return n;
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (var t in TweenManager.Matching(targetOrId))
                if (!t.isComplete && (!alsoCheckIfIsPlaying || t.isPlaying)) return true;
            return false;
        }

        // Advances the tweens set to UpdateType.Manual.
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime) =>
            TweenManager.Step(UpdateType.Manual, deltaTime, unscaledDeltaTime);
    }

    public static class DOVirtual
    {
        // Tweens a virtual float from `from` to `to`, handing each value to onVirtualUpdate.
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float v = from;
            return DOTween.To(() => v, x => { v = x; onVirtualUpdate?.Invoke(x); }, to, duration);
        }

        // Calls callback after `delay` seconds (of real time unless ignoreTimeScale is false).
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var s = DOTween.Sequence();
            s.AddInterval(delay);
            s.onStepComplete = callback;
            s.isIndependentUpdate = ignoreTimeScale;
            return s;
        }
    }

    // The one list of live top-level tweens, advanced from the engine's hooks.
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static int updating;
        static bool dirty;

        static TweenManager()
        {
            StandIn.Engine.AfterUpdate += () => Step(UpdateType.Normal, Time.deltaTime, Time.unscaledDeltaTime);
            StandIn.Engine.AfterLateUpdate += () => Step(UpdateType.Late, Time.deltaTime, Time.unscaledDeltaTime);
            StandIn.Engine.FixedStep += dt => Step(UpdateType.Fixed, dt, dt);
            StandIn.Engine.Resetting += () => { tweens.Clear(); dirty = false; };
        }

        internal static void Add(Tween t) => tweens.Add(t);

        internal static void Remove(Tween t)
        {
            if (updating > 0) dirty = true; // removed after the pass (killed tweens are skipped meanwhile)
            else tweens.Remove(t);
        }

        internal static void Step(UpdateType type, float scaledDt, float unscaledDt)
        {
            updating++;
            try
            {
                int n = tweens.Count; // tweens created during this pass start on the next one
                for (int i = 0; i < n; i++)
                {
                    var t = tweens[i];
                    if (!t.active || t.parent != null || t.updateType != type) continue;
                    float dt = (t.isIndependentUpdate ? unscaledDt : scaledDt) * DOTween.timeScale * t.timeScale;
                    try { t.Update(dt); }
                    catch (Exception e) { StandIn.Engine.Report(e); t.ForceKill(); }
                }
            }
            finally { updating--; }
            if (updating == 0 && dirty)
            {
                dirty = false;
                tweens.RemoveAll(t => !t.active || t.parent != null);
            }
        }

        // The live top-level tweens whose target or id is targetOrId (all of them for MatchAll; none for null).
        internal static readonly object MatchAll = new object();

        internal static List<Tween> Matching(object targetOrId)
        {
            var list = new List<Tween>();
            if (targetOrId == null) return list;
            foreach (var t in tweens)
                if (t.active && t.parent == null &&
                    (targetOrId == MatchAll || ReferenceEquals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                    list.Add(t);
            return list;
        }

        internal static Tweener Value<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            T start = default, end = endValue;
            var tw = new CoreTweener { duration = duration };
            tw.setup = self => { start = getter(); end = self.isRelative ? add(start, endValue) : endValue; };
            tw.apply = k => setter(lerp(start, end, k));
            return tw;
        }
    }
}
