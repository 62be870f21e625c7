// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: Debug (to standard output) and Gizmos (nothing is drawn).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message, Object context = null) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message, Object context = null) => Write("Warning: ", message);
        public static void LogError(object message, Object context = null) => Write("Error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));

        public static void LogException(Exception exception, Object context = null) =>
            Write("Error: ", exception == null ? null : exception.GetType().Name + ": " + exception.Message);

        // Lines in the Scene view only: nothing is drawn here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static void Write(string prefix, object message) => Console.Out.WriteLine(prefix + (message?.ToString() ?? "Null"));
    }

    // Gizmos only show in the editor's Scene view: they hold their colour, nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
