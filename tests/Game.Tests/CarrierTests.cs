using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CarrierTests
    {
        // The level's first enemy carries a key while one is due, else a phone; killed, it drops it into the save.
        static void KillCarrier()
        {
            EnemySpot first = Object.FindObjectOfType<EnemySpot>();
            first = first.transform.parent.GetComponentInChildren<EnemySpot>();
            Enemy carrier = Object.FindObjectsOfType<Enemy>().OrderBy(e => Vector3.Distance(e.transform.position, first.transform.position)).First();
            ((IHittable)carrier).OnHit(new Projectile.HitData { damage = 1000, hitPoint = carrier.transform.position, direction = Vector3.forward, source = Player.current });
            Play.Do("wait 1");
        }

        [Fact]
        public void TheFirstEnemyDropsAKeyElseAPhone()
        {
            string save = Play.Start();
            KillCarrier();
            Assert.Equal((1, 0), (Var.save.keys, Var.save.phones));

            Var.save.cooldowns.key_spawn_cooldown = 1; // no key due: the carrier gets a phone
            Var.SaveGame();
            Play.Start(save);
            KillCarrier();
            Assert.Equal((1, 1), (Var.save.keys, Var.save.phones));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
