using System;
using System.IO;
using StandIn;

namespace Game.Tests
{
    // Starts the game as the host does, on a save folder of its own, and feeds it the host's commands.
    static class Play
    {
        /// <summary>A new run on a new save folder (or the given one, to start again on a kept save).</summary>
        public static string Start(string save = null, float seconds = 3f)
        {
            save ??= Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(save);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", save);
            Engine.Reset();
            Var.save = null; // a new run: the save is read from the folder
            Host.Scene.Build();
            Engine.Run(seconds);
            // The first level opens with the start tutorial, which holds the game until the player closes it.
            if (UIController.Get.GetPanel<UITutorial>(UI.Tutorial).gameObject.activeSelf) Do("click Close\nwait 1");
            return save;
        }

        /// <summary>Host commands, one a line (wait, tap, down, drag, up, click, press, release, key); returns what they printed.</summary>
        public static string Do(string commands)
        {
            var output = new StringWriter();
            Host.Program.Run(new StringReader(commands), output);
            return output.ToString();
        }
    }
}
