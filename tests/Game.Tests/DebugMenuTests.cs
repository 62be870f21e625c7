/*
 * Turns on the debug menu through the GAME_DEBUG environment variable and presses its keys: F1
 * wins the level and F7 brings a drone. The variable is cleared in finally blocks, so later tests
 * start without it even when a step throws.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class DebugMenuTests
    {
        [Fact]
        public void TheWinActionEndsTheLevelAsWon()
        {
            Environment.SetEnvironmentVariable("GAME_DEBUG", "1");
            try
            {
                Play.Start();
                // F1 is sent after Play is clicked, and the four-second wait lets the win reach
                // the LevelCompleted screen and the save.
                Play.Do("click Play\nkey F1\nwait 4");
            }
            finally { Environment.SetEnvironmentVariable("GAME_DEBUG", null); }

            Assert.Empty(Engine.Exceptions);
            Assert.Contains("LevelCompleted", Play.Do("screen"));
            Assert.Contains("Level_BAK_1_1", Var.save.world.completed_levels);
        }

        [Fact]
        public void TheDroneActionBringsADroneThatFollowsALivingEnemyAndGivesItsGems()
        {
            Environment.SetEnvironmentVariable("GAME_DEBUG", "1");
            // The variable is cleared before F7 is pressed, so the test expects the debug menu set
            // up at start to keep working.
            try { Play.Start(); }
            finally { Environment.SetEnvironmentVariable("GAME_DEBUG", null); }
            Drone[] level = Object.FindObjectsOfType<Drone>();
            Play.Do("click Play\nwait 1\nkey F7");
            // Comparing with the drones already in the level picks out the single one that F7
            // added.
            Drone drone = Object.FindObjectsOfType<Drone>().Except(level).Single();
            Enemy enemy = Object.FindObjectsOfType<Enemy>().OrderBy(e => Vector3.Distance(e.transform.position, drone.transform.position)).First();
            // Moving the nearest enemy two units aside tests the drone's following: two seconds
            // later it must hover three units above that enemy, within 0.1.
            enemy.transform.position += Vector3.right * 2f;
            Play.Do("wait 2");

            Assert.True(enemy.IsAlive());
            Assert.True(Vector3.Distance(enemy.transform.position + Vector3.up * 3f, drone.transform.position) < 0.1f);
            ((IHittable)drone).OnHit(new Projectile.HitData());
            Assert.Equal(The.Resources.remoteConfig.drone_gems_box_reward, Var.save.gems);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
