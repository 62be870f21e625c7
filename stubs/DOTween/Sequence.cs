// Stand-in for DOTween (DG.Tweening), written from this game's calls: Sequence (nested tweens and callbacks
// placed on a timeline, played together as one tween).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; }

        readonly List<Item> items = new List<Item>();
        float lastInsertAt;
        bool sorted;

        void SortByTime()
        {
            var byTime = new List<Item>(items);
            items.Clear();
            items.AddRange(System.Linq.Enumerable.OrderBy(byTime, it => it.at)); // stable: insertion order among equals
        }

        internal Sequence() { ease = Ease.Linear; }

        // A tween can be nested once, before it has started; a sequence takes no more items once it started.
        internal void InsertTween(float at, Tween t)
        {
            // A refused addition is dropped without a message, while DOTween logs an error for
            // such cases, for example adding to a sequence that has already started.
            if (Locked || t == null || !t.active || t.Locked || t == this) return;
            TweenManager.Remove(t);
            t.parent = this;
            if (t.loops < 0) t.loops = 1; // infinite loops are not allowed inside a sequence
            items.Add(new Item { at = at, tween = t });
            lastInsertAt = at;
            duration = Math.Max(duration, at + t.SpanInSequence);
        }

        internal void AppendTween(Tween t) => InsertTween(duration, t);
        internal void JoinTween(Tween t) => InsertTween(lastInsertAt, t);

        internal void PrependTween(Tween t)
        {
            if (Locked || t == null || !t.active || t.Locked || t == this) return;
            Shift(t.SpanInSequence);
            InsertTween(0f, t);
        }

        internal void AddInterval(float interval)
        {
            if (Locked) return;
            lastInsertAt = duration;
            duration += interval;
        }

        internal void AddIntervalFront(float interval)
        {
            if (Locked) return;
            Shift(interval);
            lastInsertAt = 0f;
        }

        internal void AddCallback(float at, TweenCallback cb)
        {
            if (Locked || cb == null) return;
            items.Add(new Item { at = at, callback = cb });
            lastInsertAt = at;
            duration = Math.Max(duration, at);
        }

        void Shift(float by)
        {
            foreach (var it in items) it.at += by;
            duration += by;
        }

        internal override bool Startup() => true;

        float Map(int loop, float pos)
        {
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) pos = duration - pos;
            if (ease != Ease.Linear && duration > 0f)
                pos = duration * Easing.Evaluate(ease, pos / duration, overshootOrAmplitude, period);
            return pos;
        }

        static float Clamp(float v, float max) => v < 0f ? 0f : v > max ? max : v;

        internal override void Render(int loop, float from, float to, bool includeStart, bool internalCallbacks)
        {
            float a = Map(loop, from), b = Map(loop, to);
            bool fwd = b >= a;
            bool incl = includeStart && fwd && a <= 0f;
            bool Crossed(float c) => fwd ? (a < c || (incl && c <= a)) && c <= b : b <= c && c < a;
            // In time order (reverse when going back): each child captures its start values when the
            // timeline first reaches it, after the children before it have written theirs.
            if (!sorted) { SortByTime(); sorted = true; }
            int n = items.Count;
            for (int k = 0; k < n; k++)
            {
                var it = items[fwd ? k : n - 1 - k];
                if (it.callback != null)
                {
                    if (internalCallbacks && Crossed(it.at)) { Fire(it.callback); if (!active) return; }
                    continue;
                }
                var t = it.tween;
                if (!t.active) continue;
                float sp = t.SpanInSequence;
                if (sp <= 0f)
                {
                    if (Crossed(it.at)) { if (fwd) t.GotoElapsed(0f, internalCallbacks); else t.ResetToStart(); }
                }
                else
                {
                    float ca = Clamp(a - it.at, sp), cb = Clamp(b - it.at, sp);
                    if (ca != cb) NestedGoto(t, cb, internalCallbacks);
                }
                if (!active) return;
            }
        }

        static void NestedGoto(Tween t, float local, bool internalCallbacks)
        {
            float e = local - t.delay;
            if (e < 0f && !t.renderedOnce) return; // still inside its own delay
            t.GotoElapsed(Math.Max(0f, e), internalCallbacks);
        }

        internal override void OnLoopRestart()
        {
            for (int k = items.Count - 1; k >= 0; k--)
                if (items[k].tween is Tween t && t.active && t.startupDone) t.ResetToStart();
        }

        internal override void OnLoopRestartBackward(int loop)
        {
            float pos = Map(loop, duration);
            foreach (var it in items)
                if (it.tween is Tween t && t.active)
                {
                    float sp = t.SpanInSequence;
                    if (sp <= 0f) { if (it.at <= pos) t.GotoElapsed(0f, false); }
                    else if (pos > it.at) NestedGoto(t, Clamp(pos - it.at, sp), false);
                }
        }

        internal override void ResetToStart()
        {
            base.ResetToStart();
            OnLoopRestart();
        }

        internal override void ForceKill()
        {
            if (!active) return;
            base.ForceKill();
            foreach (var it in items) it.tween?.ForceKill();
        }
    }
}
