// Stand-in for DOTween (DG.Tweening), written from this game's calls: Tween, Tweener and the shared time logic
// (delay, loops Restart/Yoyo/Incremental, direction, callbacks, completion, kill).
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public float timeScale = 1f;
        public object id;
        public object target;
        public TweenCallback onPlay, onUpdate, onStepComplete, onComplete, onKill, onRewind;
        internal TweenCallback onStart;

        internal bool active = true;          // false once killed
        internal bool isPlaying = true;       // created playing (autoplay)
        internal bool isBackwards;
        internal bool isComplete;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal Sequence parent;             // set when nested in a sequence
        internal float delay, elapsedDelay;
        internal bool delayComplete = true;
        internal float duration;              // one loop
        internal int loops = 1;               // -1 = infinite
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = DOTween.defaultEaseType;
        internal float overshootOrAmplitude = DOTween.defaultEaseOvershootOrAmplitude, period = DOTween.defaultEasePeriod;
        internal bool isRelative, isIndependentUpdate;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool startupDone, started, renderedOnce, atStart = true;
        internal float elapsed;               // position over all loops, delay excluded

        internal Tween() { TweenManager.Add(this); }

        internal bool Locked => parent != null || started;
        internal bool Infinite => loops < 0;
        internal float FullDuration => Infinite ? float.PositiveInfinity : duration * loops;
        internal float SpanInSequence => delay + duration * Math.Max(1, loops);
        internal int CompletedLoops => duration <= 0f ? (isComplete ? Math.Max(1, loops) : 0)
            : Math.Min((int)(elapsed / duration), Infinite ? int.MaxValue : loops);

        // Captures start values; false if that failed (the tween is then killed).
        internal abstract bool Startup();
        // Shows the state at position `to` of loop `loop`, having come from `from` in the same loop.
        internal abstract void Render(int loop, float from, float to, bool includeStart, bool internalCallbacks);
        // A Restart loop begins again: sequences put their children back to their start.
        internal virtual void OnLoopRestart() { }
        // Going backwards into the previous Restart loop: show that loop's end.
        internal virtual void OnLoopRestartBackward(int loop) => Render(loop, duration, duration, false, false);
        // Back to position 0 without callbacks, showing the start values.
        internal virtual void ResetToStart() { elapsed = 0f; isComplete = false; atStart = true; }

        internal void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { StandIn.Engine.Report(e); } // reported like an exception in any script; the tween goes on
        }

        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        // One engine step for a top-level tween.
        internal void Update(float dt)
        {
            if (!active || !isPlaying) return;
            if (TargetDestroyed) { KillTween(false); return; }
            if (isBackwards) { GotoElapsed(elapsed - dt, true); return; }
            if (!delayComplete)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
                delayComplete = true;
            }
            GotoElapsed(elapsed + dt, true);
        }

        internal bool EnsureStartup()
        {
            if (startupDone) return true;
            bool ok;
            try { ok = Startup(); }
            catch (Exception e) { StandIn.Engine.Report(e); ok = false; }
            if (!ok) { ForceKill(); return false; }
            startupDone = true;
            return true;
        }

        // Moves to `targetTime` (over all loops), rendering every loop crossed and firing the callbacks on the way.
        internal void GotoElapsed(float targetTime, bool internalCallbacks)
        {
            if (!active || !EnsureStartup()) return;
            if (!started)
            {
                started = true;
                Fire(onStart); Fire(onPlay);
                if (!active) return;
            }
            if (duration <= 0f)
            {
                // Instant: any forward move reaches the end.
                if (isComplete && !Infinite) return;
                if (targetTime < 0f) return;
                Render(Math.Max(1, loops) - 1, 0f, 0f, true, internalCallbacks);
                if (!active) return;
                renderedOnce = true; atStart = false;
                Fire(onUpdate);
                if (!Infinite) Finish(); else Fire(onStepComplete);
                return;
            }
            float full = FullDuration;
            if (targetTime < 0f) targetTime = 0f;
            if (targetTime > full) targetTime = full;
            float old = elapsed;
            if (targetTime == old && renderedOnce) return;
            bool forward = targetTime >= old;
            int oldLoop = LoopOf(old), newLoop = LoopOf(targetTime);
            float p = old - oldLoop * duration;
            elapsed = targetTime;
            if (forward)
            {
                bool incl = atStart;
                while (oldLoop < newLoop)
                {
                    Render(oldLoop, p, duration, incl, internalCallbacks);
                    if (!active) return;
                    Fire(onStepComplete);
                    if (!active) return;
                    oldLoop++; p = 0f; incl = true;
                    if (loopType != LoopType.Yoyo) OnLoopRestart();
                }
                Render(newLoop, p, targetTime - newLoop * duration, incl, internalCallbacks);
                atStart = false;
            }
            else
            {
                while (oldLoop > newLoop)
                {
                    Render(oldLoop, p, 0f, false, internalCallbacks);
                    if (!active) return;
                    oldLoop--; p = duration;
                    if (loopType != LoopType.Yoyo) OnLoopRestartBackward(oldLoop);
                }
                Render(newLoop, p, targetTime - newLoop * duration, false, internalCallbacks);
            }
            if (!active) return;
            renderedOnce = true;
            if (targetTime < full) isComplete = false;
            Fire(onUpdate);
            if (!active) return;
            if (forward && targetTime >= full) Finish();
            else if (!forward && targetTime <= 0f && parent == null)
            {
                isPlaying = false;
                Fire(onRewind);
            }
        }

        int LoopOf(float t)
        {
            int i = (int)Math.Floor(t / duration);
            if (!Infinite && i > loops - 1) i = loops - 1;
            return i < 0 ? 0 : i;
        }

        void Finish()
        {
            isComplete = true;
            Fire(onStepComplete);
            if (!active) return;
            Fire(onComplete);
            if (!active || parent != null) return;
            isPlaying = false;
            if (autoKill) KillTween(false);
        }

        internal void KillTween(bool complete)
        {
            if (!active || parent != null) return;
            if (complete) { CompleteTween(false); if (!active) return; }
            ForceKill();
        }

        internal virtual void ForceKill()
        {
            if (!active) return;
            active = false;
            isPlaying = false;
            Fire(onKill);
            TweenManager.Remove(this);
        }

        internal void CompleteTween(bool withCallbacks)
        {
            if (!active || parent != null || Infinite || isComplete) return;
            delayComplete = true;
            GotoElapsed(FullDuration, withCallbacks);
        }

        internal void RewindTween()
        {
            if (!active || parent != null) return;
            isPlaying = false;
            isBackwards = false;
            elapsedDelay = 0f;
            delayComplete = delay <= 0f;
            bool moved = elapsed > 0f || isComplete;
            if (startupDone) ResetToStart();
            if (moved) Fire(onRewind);
        }

        internal void PlayTween()
        {
            if (!active || parent != null || isPlaying) return;
            if (!isBackwards && isComplete) return;
            if (isBackwards && elapsed <= 0f && renderedOnce) return;
            isPlaying = true;
            if (started) Fire(onPlay);
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener() { }
    }

    // One tweener kind for every value: `setup` captures the start (and end, for relative tweens),
    // `apply(k)` writes the value at progress k (0 = start, 1 = end; beyond 1 for incremental loops and overshoot).
    internal sealed class CoreTweener : Tweener
    {
        internal Action<CoreTweener> setup;
        internal Action<float> apply;

        internal override bool Startup() { setup?.Invoke(this); return true; }

        internal override void Render(int loop, float from, float to, bool includeStart, bool internalCallbacks)
        {
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) to = duration - to;
            float t = duration > 0f ? to / duration : 1f;
            float k = Easing.Evaluate(ease, t, overshootOrAmplitude, period);
            if (loopType == LoopType.Incremental) k += loop;
            Write(k);
        }

        internal override void ResetToStart()
        {
            base.ResetToStart();
            if (startupDone) Write(0f);
        }

        void Write(float k)
        {
            if (TargetDestroyed) return;
            try { apply(k); }
            catch (Exception e)
            {
                StandIn.Engine.Report(e); // the tween (or its outermost sequence) is killed, like the library's safe mode
                Sequence top = parent;
                while (top != null && top.parent != null) top = top.parent;
                if (top != null) top.ForceKill(); else ForceKill();
            }
        }
    }
}
