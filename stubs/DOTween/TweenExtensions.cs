// Stand-in for DOTween (DG.Tweening), written from this game's calls: control and queries on a tween
// (Kill, Play, Pause, Rewind, Complete, IsActive, ...). Like the library, a null tween is ignored.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // Kills the tween (after jumping it to its end and firing OnComplete, if complete). Nested tweens are
        // controlled by their sequence and are left alone.
        public static void Kill(this Tween t, bool complete = false) => t?.KillTween(complete);

        public static void Complete(this Tween t) => t?.CompleteTween(false);
        public static void Complete(this Tween t, bool withCallbacks) => t?.CompleteTween(withCallbacks);

        public static T Play<T>(this T t) where T : Tween { t?.PlayTween(); return t; }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.parent == null) t.isPlaying = false;
            return t;
        }

        public static void TogglePause(this Tween t)
        {
            if (t == null) return;
            if (t.isPlaying) t.Pause(); else t.PlayTween();
        }

        public static void PlayForward(this Tween t)
        {
            if (t == null || !t.active || t.parent != null) return;
            t.isBackwards = false;
            t.PlayTween();
        }

        public static void PlayBackwards(this Tween t)
        {
            if (t == null || !t.active || t.parent != null) return;
            t.isBackwards = true;
            t.PlayTween();
        }

        // Back to the start values, paused.
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null) return;
            t.RewindTween();
            if (!includeDelay) t.delayComplete = true;
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active || t.parent != null) return;
            t.Rewind(includeDelay);
            t.PlayTween();
        }

        // Jumps to `to` seconds (loops included, delay skipped); pauses unless andPlay.
        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (t == null || !t.active || t.parent != null) return;
            t.delayComplete = true;
            t.isBackwards = false;
            t.GotoElapsed(to, true);
            if (!t.active) return;
            t.isPlaying = false;
            if (andPlay) t.PlayTween();
        }

        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;
        public static bool IsComplete(this Tween t) => t != null && t.active && t.isComplete;
        public static bool IsBackwards(this Tween t) => t != null && t.isBackwards;

        public static float Duration(this Tween t, bool includeLoops = true) =>
            t == null ? 0f : includeLoops ? t.FullDuration : t.duration;

        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            if (includeLoops || t.duration <= 0f) return t.elapsed;
            int loop = System.Math.Min(t.CompletedLoops, t.Infinite ? int.MaxValue : t.loops - 1);
            return t.elapsed - loop * t.duration;
        }

        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            float d = t.Duration(includeLoops);
            if (float.IsInfinity(d)) includeLoops = false;
            d = t.Duration(includeLoops);
            return d > 0f ? t.Elapsed(includeLoops) / d : (t.isComplete ? 1f : 0f);
        }

        public static int CompletedLoops(this Tween t) => t == null ? 0 : t.CompletedLoops;
    }
}
