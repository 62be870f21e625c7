// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: StandIn.Pointer, the host's feed of
// the pointer (one touch or the mouse) and of keys, read by Input and the touch stand-ins.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public static class Pointer
    {
        // Presses and releases wait for the next frame's EarlyUpdate; a press and a release given between the same two
        // frames take a frame each, so the press is seen held for one frame.
        static readonly List<(bool down, bool gui)> _events = new List<(bool, bool)>();
        static readonly HashSet<KeyCode> _pendingKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> _frameKeys = new HashSet<KeyCode>();
        static Vector2 _latest, _framePos, _delta;
        static bool _pressGui, _nextGui;

        public static bool Held { get; private set; }
        public static bool PressedThisFrame { get; private set; }
        public static bool ReleasedThisFrame { get; private set; }
        public static Vector2 Position => _framePos;
        public static Vector2 Delta => _delta;

        // Belongs to a press: set before or after its Down (or while it is held), it holds until the press has been
        // released, so a later press elsewhere starts without it.
        public static bool StartedOverGui
        {
            get => _pressGui;
            set
            {
                int last = _events.Count - 1;
                if (last >= 0 && _events[last].down) _events[last] = (true, value);
                else if (last < 0 && Held) _pressGui = value;
                else _nextGui = value;
            }
        }

        static Pointer()
        {
            Engine.EarlyUpdate += BeginFrame;
            Engine.Resetting += Clear;
        }

        public static void Down(Vector2 screenPixels) { _latest = screenPixels; _events.Add((true, _nextGui)); _nextGui = false; }
        public static void Move(Vector2 screenPixels) { _latest = screenPixels; }
        public static void Up() { _events.Add((false, false)); }
        public static void PressKey(KeyCode key) { _pendingKeys.Add(key); }

        public static bool KeyDown(KeyCode key) => _frameKeys.Contains(key);
        public static bool KeyHeld(KeyCode key) => _frameKeys.Contains(key);

        static void BeginFrame()
        {
            PressedThisFrame = false;
            ReleasedThisFrame = false;
            if (!Held) _pressGui = false;   // the last press's release frame is over
            while (_events.Count > 0)
            {
                var (down, gui) = _events[0];
                if (down == Held) { _events.RemoveAt(0); continue; }     // already in that state
                if (down ? ReleasedThisFrame : PressedThisFrame) break;  // undoing this frame's change: next frame
                _events.RemoveAt(0);
                Held = down;
                if (down) { PressedThisFrame = true; _pressGui = gui; }
                else ReleasedThisFrame = true;
            }

            _delta = PressedThisFrame ? Vector2.zero : _latest - _framePos;
            _framePos = _latest;

            _frameKeys = new HashSet<KeyCode>(_pendingKeys);
            _pendingKeys.Clear();
        }

        static void Clear()
        {
            _events.Clear();
            _pendingKeys.Clear();
            _frameKeys.Clear();
            _latest = _framePos = _delta = Vector2.zero;
            Held = PressedThisFrame = ReleasedThisFrame = _pressGui = _nextGui = false;
        }
    }
}
