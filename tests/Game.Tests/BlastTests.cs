/*
 * Runs full play sessions to check that a blast reaches everything within its radius. The cases
 * are a barrel fired at through the input script, a barrel set off right beside the player, and a
 * car struck through its IExplodable hook. Each test ends by asserting that Engine.Exceptions
 * stayed empty, so any exception raised during the run fails it.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Issues 16 and 17: blasts reach the drone and the car (IExplodable.OnExplosion).
    public class BlastTests
    {
        [Fact]
        public void TheBarrelShotFromTheHostTakesTheDroneAndItsGemsWithTheEnemiesInItsRadius()
        {
            Play.Start();
            var barrel = Object.FindObjectOfType<Explosive>();
            Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
            Drone drone = Object.FindObjectOfType<Drone>();
            // This precondition backs the gem assertion below: the drone must start inside the
            // barrel's radius, or the test would be checking a missed blast.
            Assert.True(Vector3.Distance(drone.transform.position, barrel.transform.position) <= barrel.radius);

            // The script presses at the centre, drags to aim and releases, then presses again and
            // holds for 0.6 seconds before releasing to fire; the waits let the shot and blast
            // play out.
            Play.Do("down 0.5 0.5\ndrag -0.55 0\nup\nwait 0.5\ndown 0.5 0.5\nwait 0.6\nup\nwait 1"); // the crosshair on the barrel

            // Each enemy's survival must match its distance: alive exactly when farther than the
            // radius, dead when inside it.
            Assert.All(enemies, e => Assert.Equal(Vector3.Distance(e.transform.position, barrel.transform.position) > barrel.radius, e.IsAlive()));
            Assert.False(drone.gameObject.activeSelf);
            // The comparison is equality, not greater-than, so the save's gems must hold exactly
            // the drone's reward and must have started at zero.
            Assert.Equal(The.Resources.remoteConfig.drone_gems_box_reward, Var.save.gems);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ABlastNextToThePlayerStillStrikesEverythingElseInItsRadius()
        {
            Play.Start();
            var barrel = Object.FindObjectOfType<Explosive>();
            barrel.transform.position = Player.current.transform.position + Vector3.right;
            Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
            // Every enemy is stacked one unit left of the barrel, which puts them two units from
            // the player and well inside the blast.
            foreach (Enemy e in enemies) e.transform.position = barrel.transform.position + Vector3.left;

            barrel.Explode();
            Play.Do("wait 1");

            Assert.All(enemies, e => Assert.False(e.IsAlive()));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ABlastWrecksTheCarWithItsCrew()
        {
            // This forces the level that has the car; the finally block resets debugInfo so later
            // tests load their default level.
            World.debugInfo = new World.LevelInfo { currentLevel = "Level_BAK_1_2", type = Level.Type.Normal };
            try
            {
                Play.Start();
                Car car = Object.FindObjectOfType<Car>();
                // The crew is captured before any blast, so the last assertion checks these very
                // occupants.
                Actor[] crew = car.seats.Select(s => s.takenBy).ToArray();
                // A blast event five units behind the car must not wreck it, so the car must still
                // be driving 1.5 seconds later and only the direct OnExplosion below stops it.
                GameEvents.onExplosion(car.transform.position + Vector3.back * 5f);
                Play.Do("wait 1.5");
                Assert.True(car.Driving);

                ((IExplodable)car).OnExplosion(new Explosive.ExplosionData { position = car.transform.position });
                Play.Do("wait 2");

                Assert.False(car.Driving);
                Assert.False(car.AliveCheck());
                Assert.All(crew, a => Assert.Equal(Actor.DeathCause.Explosion, a.CauseOfDeath));
                Assert.Empty(Engine.Exceptions);
            }
            finally
            {
                World.debugInfo = default;
            }
        }
    }
}
