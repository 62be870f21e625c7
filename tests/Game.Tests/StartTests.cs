/*
 * This test checks that the host scene starts Level_BAK_1_1 with a Gameplay panel, a living player
 * and enemies. The enemy count must match the tracker's initial total and appear among the visible
 * texts. The assembly attribute stops the tests from running in parallel.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// The stand-in engine is one static scene: tests must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheHostsSceneStartsTheFirstLevel()
        {
            Play.Start();

            Assert.Empty(Engine.Exceptions);
            Assert.Equal("Level_BAK_1_1", The.Gameplay.World.Info.currentLevel);
            Assert.Contains("Gameplay", UnityEngine.Object.FindObjectsOfType<UIPanel>().Select(p => p.name));
            Assert.True(Player.current != null && Player.current.Health.IsAlive());
            int enemies = UnityEngine.Object.FindObjectsOfType<Enemy>().Length;
            Assert.True(enemies > 0);
            // The tracker's per-key counts must add up to the number of enemies found in the
            // scene.
            Assert.Equal(enemies, The.Tracker.GetInitialEnemies().Values.Sum());
            Assert.Contains(enemies.ToString(), UIInput.VisibleTexts());
        }
    }
}
