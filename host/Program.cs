using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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
            if (args.Length == 2 && args[0] == "editor")
            {
                Editor(File.ReadAllText(args[1]), Console.Out);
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

        // Does the Unity editor's part for the editor-time tools: builds a LevelsData asset read from JSON (all_levels,
        // sniper_enemy) with OnBuild and prints its maps, then what the inspector's checks and dropdowns answer for the
        // scene's level prefabs and guns, and for a broken copy of a design and of a route.
        static void Editor(string json, TextWriter output)
        {
            Environment.SetEnvironmentVariable("GAME_DEBUG", "1"); // the scene's debug menu holds the Debugger OnBuild reads
            Scene.Build();
            Engine.Step();
            var data = JsonUtility.FromJson<LevelsData>(json);
            data.worlds_levels = ScriptableObject.CreateInstance<WorldMap>();
            data.worlds_bosses = ScriptableObject.CreateInstance<WorldMap>();
            data.special_levels = ScriptableObject.CreateInstance<Levels>();
            data.explosive_levels = ScriptableObject.CreateInstance<Levels>();
            data.range_map = ScriptableObject.CreateInstance<RangeMap>();
            output.WriteLine("LevelsData.OnBuild: " + data.OnBuild());
            foreach (var (label, map) in new (string, WorldMap)[] { ("worlds_levels", data.worlds_levels), ("worlds_bosses", data.worlds_bosses),
                ("explosive_levels", data.explosive_levels), ("special_levels", data.special_levels), ("range_map", data.range_map) })
                foreach (var world in typeof(WorldMap).GetFields())
                    if (world.GetValue(map) is List<string> { Count: > 0 } names)
                        output.WriteLine(label + "." + world.Name + ": " + string.Join(", ", names));
            data.StucturePrint();

            Level[] levels = Assets.Under<Level>("Levels").ToArray();
            foreach (Level level in levels)
            {
                output.WriteLine("ActorDesigner.ValidatePredefined(true) " + level.name + ": " + string.Join(", ",
                    level.GetComponentsInChildren<ActorDesigner>(true).Select(d => d.name + " " + Ask<ActorDesigner>(d, "ValidatePredefined", true))));
                output.WriteLine("Route.Validate(target) " + level.name + ": " + string.Join(", ",
                    level.GetComponentInChildren<DefinedRoutes>(true).list.Select(r => r.type + " to " + r.target.name + " " + Ask<Route>(r, "Validate", r.target))));
            }
            EnemyDesigner designer = levels[0].GetComponentInChildren<EnemyDesigner>(true);
            string first = levels[0].name + "/" + designer.name;
            var broken = UnityEngine.Object.Instantiate(designer);
            broken.design = new ActorDesign { type = Actors.Random, accessories = new List<Design.AccessoryIndex>() };
            output.WriteLine("ActorDesigner.ValidatePredefined(true) a copy of " + first + " with the Random actor: "
                + Ask<ActorDesigner>(broken, "ValidatePredefined", true));
            List<Route> routes = levels[0].GetComponentInChildren<DefinedRoutes>(true).list;
            var route = new Route { type = routes[0].type, target = routes[1].target };
            output.WriteLine("Route.Validate(target) a copy of " + levels[0].name + "'s " + route.type + " route, to " + route.target.name + ": "
                + Ask<Route>(route, "Validate", route.target));
            output.WriteLine("EnemyDesigner.AccessoryOptions " + first + ": " + Ask<EnemyDesigner>(designer, "AccessoryOptions"));
            foreach (Design.AccessoryIndex accessory in designer.design.accessories)
                output.WriteLine("Design.AccessoryIndex.AccessoryOptions " + first + " " + accessory.bone + ": "
                    + Ask<Design.AccessoryIndex>(accessory, "AccessoryOptions"));
            output.WriteLine("EnemySpot.GunOptions " + first + ": " + Ask<EnemySpot>(designer.GetComponent<EnemySpot>(), "GunOptions"));
            List<GunData> guns = The.Resources.guns;
            output.WriteLine("GunData.Validate(type): " + string.Join(", ", guns.Select(g => g.name + " " + Ask<GunData>(g, "Validate", g.type))));
            guns.ForEach(g => Ask<GunData>(g, "GenerateUIName"));
            output.WriteLine("GunData.GenerateUIName: " + string.Join(", ", guns.Select(g => g.name + " " + g.uiName)));
            output.WriteLine("GunData.HoldAnimations " + guns[0].name + ": " + Ask<GunData>(guns[0], "HoldAnimations"));
        }

        // Calls an inspector check or dropdown of T by its name, as the inspector does; a dropdown gives its entries.
        static string Ask<T>(object target, string method, params object[] args)
        {
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            object answer = typeof(T).GetMethod(method, flags).Invoke(target, args);
            return answer is System.Collections.IEnumerable entries ? string.Join(", ", entries.Cast<object>()) : answer?.ToString();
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
                case "press" when w.Length >= 2:
                case "release" when w.Length >= 2:
                    var target = string.Join(" ", w, 1, w.Length - 1);
                    if (!(w[0] == "press" ? UIInput.PointerDown(target) : UIInput.PointerUp(target))) output.WriteLine("No active object named " + target);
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
