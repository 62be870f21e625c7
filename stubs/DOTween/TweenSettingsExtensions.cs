// Stand-in for DOTween (DG.Tweening), written from this game's calls: the chained settings (SetEase, SetLoops, ...),
// the callbacks (OnStart, OnComplete, ...) and the sequence builders (Append, Join, Insert, ...).
// Like the library, they accept null (and return it) and ignore settings a started or nested tween can no longer take.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active) { t.ease = ease; t.overshootOrAmplitude = DOTween.defaultEaseOvershootOrAmplitude; t.period = DOTween.defaultEasePeriod; }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            if (t != null && t.active) { t.ease = ease; t.overshootOrAmplitude = overshoot; t.period = DOTween.defaultEasePeriod; }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            if (t != null && t.active) { t.ease = ease; t.overshootOrAmplitude = amplitude; t.period = period; }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && t.active && !t.Locked) t.loops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && t.active && !t.Locked) { t.loops = loops == 0 ? 1 : loops < 0 ? -1 : loops; t.loopType = loopType; }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.active && !t.Locked) { t.delay = delay; t.elapsedDelay = 0f; t.delayComplete = delay <= 0f; }
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            // Only the independent flag changes here, whereas DOTween's overload also puts the
            // update type back to DOTween.defaultUpdateType.
            if (t != null && t.active) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
        {
            if (t != null && t.active) { t.updateType = updateType; t.isIndependentUpdate = isIndependentUpdate; }
            return t;
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            if (t != null && t.active) t.id = objectId;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null && t.active) t.target = target;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null && t.active) t.autoKill = autoKillOnCompletion;
            return t;
        }

        // Relative: the end value is added to the start value captured when the tween starts.
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t != null && t.active && !t.startupDone) t.isRelative = isRelative;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onPlay = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onKill = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onRewind = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { if (s != null && s.active) s.AppendTween(t); return s; }
        public static Sequence Prepend(this Sequence s, Tween t) { if (s != null && s.active) s.PrependTween(t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { if (s != null && s.active) s.JoinTween(t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { if (s != null && s.active) s.InsertTween(atPosition, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { if (s != null && s.active) s.AddInterval(interval); return s; }
        public static Sequence PrependInterval(this Sequence s, float interval) { if (s != null && s.active) s.AddIntervalFront(interval); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { if (s != null && s.active) s.AddCallback(s.duration, callback); return s; }
        public static Sequence PrependCallback(this Sequence s, TweenCallback callback) { if (s != null && s.active) s.AddCallback(0f, callback); return s; }
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { if (s != null && s.active) s.AddCallback(atPosition, callback); return s; }
    }
}
