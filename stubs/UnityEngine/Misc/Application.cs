// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: Application and the platform enums.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor => false;
        public static bool isPlaying => true;

        // Unity's players report their platform; here the host picks it (the game is a mobile game).
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static bool runInBackground { get; set; }
        // A device answers how it is connected; the stand-in is connected unless a test says otherwise.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        // GAME_DATA_PATH points it at a folder (tests use a fresh one); else ./PersistentData. Created on first use.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                path = Path.GetFullPath(path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            StandIn.AppState.QuitRequested = true;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum DeviceType
    {
        Unknown,
        Handheld,
        Console,
        Desktop,
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
    }
}

namespace StandIn
{
    // What the game asked of the application that the host may act on.
    public static class AppState
    {
        public static bool QuitRequested { get; set; }

        static AppState() { Engine.Resetting += () => QuitRequested = false; }
    }
}
