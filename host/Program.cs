using System;
using System.Globalization;
using System.IO;
using StandIn;
using UnityEngine;

namespace Host
{
    // Does Unity's part for the game: builds the scene, runs the frames at 60 a second of game time and delivers
    // the commands read from standard input, one a line (see README.md).
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 3 && args[0] == "sdk")
            {
                Sdk(args[1], args[2], Console.Out);
                return;
            }
            Scene.Build();
            Engine.Step();
            Run(Console.In, Console.Out);
        }

        // Reads an ObtaTor in-app verification response and an Adjust session JSON through the game's classes; an input
        // that cannot be read is told in one line, and the other is still printed.
        static void Sdk(string obtator, string adjust, TextWriter output)
        {
            ObtaTor.InAppResponseData response = null;
            try { response = JsonUtility.FromJson<ObtaTor.InAppResponseData>(obtator); }
            catch (System.Text.Json.JsonException) { }
            if (response == null)
                output.WriteLine("ObtaTor: could not read " + obtator);
            else
                foreach (var field in typeof(ObtaTor.InAppResponseData).GetFields())
                    output.WriteLine("ObtaTor " + field.Name + " = " + field.GetValue(response));
            var session = new com.adjust.sdk.AdjustSessionSuccess();
            session.BuildJsonResponseFromString(adjust);
            if (session.JsonResponse == null)
                output.WriteLine("Adjust: could not read " + adjust);
            else
                foreach (var pair in session.JsonResponse)
                    output.WriteLine("Adjust " + pair.Key + " = " + pair.Value);
        }

        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#")) continue;
                if (words[0] == "quit" || AppState.QuitRequested) // quit, or the game quit itself (the exit panel's Yes)
                {
                    Engine.Pause(true); // the player leaves the app: Unity pauses it before it is closed
                    return;
                }
                if (!Execute(words, output)) output.WriteLine("Unknown command: " + line);
            }
        }

        static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);
        static Vector2 Pixels(string x, string y) => new Vector2(Num(x) * Screen.width, Num(y) * Screen.height);

        public static bool Execute(string[] w, TextWriter output)
        {
            switch (w[0])
            {
                case "wait" when w.Length == 2:
                    Engine.Run(Num(w[1]));
                    return true;
                case "tap" when w.Length == 3:
                    Pointer.Down(Pixels(w[1], w[2]));
                    Engine.Step();
                    Pointer.Up();
                    Engine.Step();
                    return true;
                case "down" when w.Length == 3:
                    Pointer.Down(Pixels(w[1], w[2]));
                    Engine.Step();
                    return true;
                case "drag" when w.Length == 3:
                    const int frames = 6;
                    var step = Pixels(w[1], w[2]) / frames;
                    for (int i = 0; i < frames; i++)
                    {
                        Pointer.Move(Pointer.Position + step);
                        Engine.Step();
                    }
                    return true;
                case "up" when w.Length == 1:
                    Pointer.Up();
                    Engine.Step();
                    return true;
                case "click" when w.Length >= 2:
                    var name = string.Join(" ", w, 1, w.Length - 1);
                    if (!UIInput.Click(name)) output.WriteLine("No active button named " + name);
                    Engine.Step();
                    return true;
                case "key" when w.Length == 2:
                    Pointer.PressKey(Enum.Parse<KeyCode>(w[1], true));
                    Engine.Step();
                    return true;
                case "screen" when w.Length == 1:
                    Scene.Print(output);
                    return true;
            }
            return false;
        }
    }
}
