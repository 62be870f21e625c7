using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HazardTests
    {
        [Fact]
        public void AnExplosiveKillsTheEnemiesWithinItsRadiusAndSparesTheOthers()
        {
            Play.Start();
            var barrel = Object.FindObjectOfType<Explosive>();
            Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
            bool Near(Enemy e) => Vector3.Distance(e.transform.position, barrel.transform.position) <= barrel.radius;
            Assert.Contains(enemies, Near);
            Assert.Contains(enemies, e => !Near(e));

            // The game's own hit on the barrel, as a bullet's IHittable.OnHit gives it.
            barrel.OnHit(new Projectile.HitData { hitPoint = barrel.transform.position });
            Play.Do("wait 0.5");

            Assert.All(enemies.Where(Near), e => Assert.Equal(Actor.DeathCause.Explosion, e.CauseOfDeath));
            Assert.All(enemies.Where(e => !Near(e)), e => Assert.True(e.IsAlive()));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
