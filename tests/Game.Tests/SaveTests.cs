/*
 * These tests check saving. A won level, its cash and the next level's name must survive a restart
 * from the directory Play.Start returned, and an unreadable save file must fall back to a new game
 * with every gun unlocked.
 */
using System.IO;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        /// <summary>
        /// Every enemy is killed with the Body cause, and a three-second wait lets the game
        /// register the win.
        /// </summary>
        static void WinLevel()
        {
            foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType<Enemy>()) enemy.SetDead(Actor.DeathCause.Body);
            Play.Do("wait 3");
        }

        [Fact]
        public void AWonLevelAndItsCashAreKeptOverARestart()
        {
            // Play.Start returns the save directory, and passing it back later restarts the game
            // from that save.
            string save = Play.Start();
            Assert.Equal(1, Var.save.level);
            WinLevel();
            Assert.Equal(ObjectivesTracker.Status.Win, The.Gameplay.Status);
            int cash = Var.save.cash; // the level's reward
            Assert.True(cash > 0);
            Play.Do("quit");

            Play.Start(save);

            Assert.Empty(Engine.Exceptions);
            // After the win the level goes from 1 to 2, the first level's name joins
            // completed_levels and the next level loaded is Level_BAK_Auto_1.
            Assert.Equal(2, Var.save.level);
            Assert.Equal(cash, Var.save.cash);
            Assert.Contains("Level_BAK_1_1", Var.save.world.completed_levels);
            Assert.Equal("Level_BAK_Auto_1", The.Gameplay.World.Info.currentLevel);
        }

        [Fact]
        public void ADamagedSaveFallsBackToANewGame()
        {
            string save = Path.Combine(Path.GetTempPath(), "game-test-damaged-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(save);
            // The save file is cut off mid-JSON so it cannot be parsed. The game must then start
            // at level 1 with 0 cash on the first level.
            File.WriteAllText(Path.Combine(save, "save_game.bin"), "{\"level\": 7, \"cash\": ");

            Play.Start(save);

            Assert.Equal(1, Var.save.level);
            Assert.Equal(0, Var.save.cash);
            Assert.Equal("Level_BAK_1_1", The.Gameplay.World.Info.currentLevel);
            Assert.True(Var.save.arsenal.guns.TrueForAll(g => g.unlocked));
        }
    }
}
