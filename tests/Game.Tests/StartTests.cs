using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheHostsSceneStartsTheFirstLevel()
        {
            string save = Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(save);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", save);
            Engine.Reset();

            Host.Scene.Build();
            Engine.Run(3f);

            Assert.Empty(Engine.Exceptions);
            Assert.Equal(new[] { "Gameplay" }, UnityEngine.Object.FindObjectsOfType<UIPanel>().Select(p => p.name));
            Assert.Equal("Level_BAK_1_1", The.Gameplay.World.Info.currentLevel);
            Assert.True(Player.current != null && Player.current.Health.IsAlive());
            int enemies = UnityEngine.Object.FindObjectsOfType<Enemy>().Length;
            Assert.True(enemies > 0);
            Assert.Equal(enemies, The.Tracker.GetInitialEnemies().Values.Sum());
            Assert.Equal(enemies, The.Tracker.Enemies.Count);
        }
    }
}
