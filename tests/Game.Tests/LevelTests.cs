/*
 * Loads levels and checks what they hold. It covers the first level's enemies at their spots with
 * their guns and caps, and the order five wins in a row take through the world's levels. It also
 * covers the fallback when the requested level is not in the content.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelTests
    {
        [Fact]
        public void TheFirstLevelStandsItsEnemiesAtTheirSpotsDressedAndArmed()
        {
            // The run starts with only 0.2 seconds of play, so the enemies are checked near where
            // they were placed.
            Play.Start(seconds: 0.2f);

            Assert.Equal("Level_BAK_1_1", The.Gameplay.World.Info.currentLevel);
            EnemySpot[] spots = Object.FindObjectsOfType<EnemySpot>();
            Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
            Assert.Equal(3, enemies.Length);
            Assert.Equal(spots.Length, enemies.Length);
            foreach (Enemy enemy in enemies)
            {
                // Each enemy is matched to its nearest spot, must stand within half a unit of it
                // and must carry that spot's gun type.
                EnemySpot spot = spots.OrderBy(s => Vector3.Distance(s.transform.position, enemy.transform.position)).First();
                Assert.True(Vector3.Distance(spot.transform.position, enemy.transform.position) < 0.5f);
                Assert.Equal(spot.gun, enemy.Gun.GunType);
                Assert.Same(enemy.transform, enemy.Gun.transform.root); // in its hand
                Assert.Single(enemy.GetComponentsInChildren<Accessory>(), a => a.name.StartsWith("Cap")); // the cap its designer gives it
            }
        }

        [Fact]
        public void WinsFollowTheWorldsStructureThroughThePickers()
        {
            var played = new List<string>();
            Play.Start();
            for (int i = 0; i < 5; i++)
            {
                played.Add(The.Gameplay.World.Info.currentLevel);
                // Killing every enemy with SetDead wins the level; the waits let the win settle
                // and the next level load.
                foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>()) enemy.SetDead(Actor.DeathCause.Body);
                Play.Do("wait 3");
                Gameplay.SetNextLevel();
                Play.Do("wait 3");
            }

            Assert.Empty(Engine.Exceptions);
            Assert.Equal(new[] { "Level_BAK_1_1", "Level_BAK_Auto_1", "Level_BAK_Boss_1", "Level_BAK_Explosive_1", "Level_BAK_1_2" }, played);
        }

        [Fact]
        public void ALevelTheContentLacksFallsBackToTheWorldsFirstLevel()
        {
            // Both the level name, which the content lacks, and the Automatic type must be
            // replaced: the level by the world's first one and the mode by Sniper.
            World.debugInfo = new World.LevelInfo { currentLevel = "Level_Not_In_Content", type = Level.Type.Automatic };
            try
            {
                Play.Start();
                Assert.Equal("Level_BAK_1_1", The.Gameplay.World.Info.currentLevel);
                Assert.Equal(ShootingMode.Sniper, The.Gameplay.World.Info.mode);
                Assert.NotEmpty(Object.FindObjectsOfType<Enemy>());
            }
            finally
            {
                World.debugInfo = default;
            }
        }
    }
}
