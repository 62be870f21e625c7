// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: the legacy Input, read from the
// host's feed StandIn.Pointer, and KeyCode.
using StandIn;

namespace UnityEngine
{
    public static class Input
    {
        // The default Input Manager's axes: the pointer's motion in pixels times 0.1, and the arrow and WASD keys.
        // Virtual names that are not set up here read 0 / false.
        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return Pointer.Delta.x * 0.1f;
                case "Mouse Y": return Pointer.Delta.y * 0.1f;
                case "Horizontal": return Keys(KeyCode.RightArrow, KeyCode.D) - Keys(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Keys(KeyCode.UpArrow, KeyCode.W) - Keys(KeyCode.DownArrow, KeyCode.S);
                // Unity throws an ArgumentException for an axis it has not set up; here such names
                // read 0.
                default: return 0f;
            }
        }

        public static bool GetButtonDown(string buttonName)
        {
            switch (buttonName)
            {
                case "Fire1": return GetKeyDown(KeyCode.Mouse0) || GetKeyDown(KeyCode.LeftControl);
                case "Jump": return GetKeyDown(KeyCode.Space);
                case "Cancel": return GetKeyDown(KeyCode.Escape);
                case "Submit": return GetKeyDown(KeyCode.Return);
                // Unity throws an ArgumentException for a button it has not set up; here such
                // names read false.
                default: return false;
            }
        }

        public static bool GetKeyDown(KeyCode key) =>
            Pointer.KeyDown(key) || (key == KeyCode.Mouse0 && Pointer.PressedThisFrame);

        public static bool GetKey(KeyCode key) => Pointer.KeyHeld(key);

        static float Keys(KeyCode a, KeyCode b) => Pointer.KeyHeld(a) || Pointer.KeyHeld(b) ? 1f : 0f;
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39,
        LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }
}
