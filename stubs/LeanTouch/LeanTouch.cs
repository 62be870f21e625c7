// Stand-in for Lean Touch (the touch-input asset), written from this game's calls: LeanTouch.Fingers, the finger
// events (the game's finger handlers take a LeanFinger), and LeanFinger (ScaledDelta, IsOverGui and its siblings).
// There is one finger: the host's pointer feed, StandIn.Pointer. The fingers are updated once a frame from
// StandIn.Engine.EarlyUpdate, right after StandIn.Pointer's own update; the first touch of LeanTouch subscribes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanTouch : MonoBehaviour
    {
        public const float ReferenceDpi = 200f;
        // A finger released within this many seconds of going down is a tap (if it moved less than SwipeThreshold)
        // or a swipe.
        public static float TapThreshold = 0.2f;
        // In scaled pixels (see ScalingFactor).
        public static float SwipeThreshold = 50f;

        // The fingers touching the screen this frame, and the one lifted this frame (its Up set).
        public static readonly List<LeanFinger> Fingers = new List<LeanFinger>();

        public static event Action<LeanFinger> OnFingerDown;
        public static event Action<LeanFinger> OnFingerUpdate;
        public static event Action<LeanFinger> OnFingerUp;
        public static event Action<LeanFinger> OnFingerTap;
        public static event Action<LeanFinger> OnFingerSwipe;

        // Screen pixels to pixels of a 200-dpi screen.
        public static float ScalingFactor
        {
            get
            {
                float dpi = Screen.dpi;
                return dpi > 0f ? ReferenceDpi / dpi : 1f;
            }
        }

        static LeanFinger _current;
        static int _tapCount;
        static float _lastTapTime = float.NegativeInfinity;

        static LeanTouch()
        {
            // Pointer's own update must run first: touching it subscribes it before this class.
            _ = StandIn.Pointer.Held;
            StandIn.Engine.EarlyUpdate += UpdateFingers;
            StandIn.Engine.Resetting += Clear;
        }

        static void Clear()
        {
            Fingers.Clear();
            _current = null;
            _tapCount = 0;
            _lastTapTime = float.NegativeInfinity;
            // A reset leaves no scene object to hear the fingers.
            OnFingerDown = null; OnFingerUpdate = null; OnFingerUp = null; OnFingerTap = null; OnFingerSwipe = null;
        }

        static void UpdateFingers()
        {
            // A finger lifted last frame leaves the list now.
            Fingers.RemoveAll(f => f.Up);
            if (_current != null && !_current.Set) _current = null;

            float now = Time.unscaledTime;
            var pos = StandIn.Pointer.Position;

            // A new press while the old finger is still down (a release missed between frames) ends the old one.
            if (_current != null && StandIn.Pointer.PressedThisFrame) Release(_current, _current.ScreenPosition, now);

            if (_current != null && _current.Up) _current = null;

            if (StandIn.Pointer.Held && _current == null)
            {
                var finger = new LeanFinger
                {
                    Index = 0,
                    StartScreenPosition = pos,
                    LastScreenPosition = pos,
                    ScreenPosition = pos,
                    Down = true,
                    Set = true,
                    StartTime = now,
                    TapCount = now - _lastTapTime <= TapThreshold ? _tapCount : 0,
                };
                _current = finger;
                Fingers.Add(finger);
                OnFingerDown?.Invoke(finger);
                OnFingerUpdate?.Invoke(finger);
            }
            else if (StandIn.Pointer.Held && _current != null)
            {
                var finger = _current;
                finger.Down = false;
                finger.LastScreenPosition = finger.ScreenPosition;
                finger.ScreenPosition = pos;
                finger.Age = now - finger.StartTime;
                OnFingerUpdate?.Invoke(finger);
            }
            else if (_current != null)
            {
                Release(_current, pos, now);
            }
        }

        static void Release(LeanFinger finger, Vector2 pos, float now)
        {
            finger.Down = false;
            finger.LastScreenPosition = finger.ScreenPosition;
            finger.ScreenPosition = pos;
            finger.Age = now - finger.StartTime;
            finger.Set = false;
            finger.Up = true;
            finger.FreezeGui();

            bool quick = finger.Age <= TapThreshold;
            bool moved = (finger.ScreenPosition - finger.StartScreenPosition).magnitude * ScalingFactor >= SwipeThreshold;
            if (quick && !moved)
            {
                finger.Tap = true;
                _tapCount = finger.TapCount + 1;
                finger.TapCount = _tapCount;
                _lastTapTime = now;
            }
            else if (quick)
                finger.Swipe = true;

            OnFingerUpdate?.Invoke(finger);
            if (finger.Tap) OnFingerTap?.Invoke(finger);
            if (finger.Swipe) OnFingerSwipe?.Invoke(finger);
            OnFingerUp?.Invoke(finger);
        }
    }

    public class LeanFinger
    {
        public int Index;
        public Vector2 StartScreenPosition;
        public Vector2 LastScreenPosition;
        public Vector2 ScreenPosition;
        public bool Down;     // went down this frame
        public bool Set;      // touching the screen
        public bool Up;       // lifted this frame
        public bool Tap;      // lifted this frame as a tap
        public bool Swipe;    // lifted this frame as a swipe
        public int TapCount;  // taps in a row, counting this one once it taps
        public float Age;     // seconds since it went down
        internal float StartTime;

        bool _guiFrozen;
        bool _startedOverGui;

        // From the host's UI feed: whether this touch began on a UI object. Read live while the finger is the
        // pointer's touch, kept once it is lifted.
        public bool StartedOverGui => _guiFrozen ? _startedOverGui : StandIn.Pointer.StartedOverGui;
        public bool IsOverGui => StartedOverGui;

        internal void FreezeGui()
        {
            _startedOverGui = StandIn.Pointer.StartedOverGui;
            _guiFrozen = true;
        }

        public Vector2 ScreenDelta => ScreenPosition - LastScreenPosition;
        public Vector2 ScaledDelta => ScreenDelta * LeanTouch.ScalingFactor;
    }
}
