/*
 * These tests load the second level through World.debugInfo to check the car and the helicopter.
 * Crews are alerted by raising GameEvents.onExplosion, and damage goes through IHittable.OnHit.
 * Each test resets debugInfo to default in finally, so later Play.Start calls load the first level
 * again.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class VehicleTests
    {
        [Fact]
        public void KillingTheDriverStopsTheCar()
        {
            // The second level holds the car, with two enemies boarding it.
            World.debugInfo = new World.LevelInfo { currentLevel = "Level_BAK_1_2", type = Level.Type.Normal };
            try
            {
                Play.Start();
                Car car = Object.FindObjectOfType<Car>();
                // Seat 0 holds the driver and seat 1 the passenger, both cast to Enemy.
                Enemy driver = car.seats[0].takenBy as Enemy, passenger = car.seats[1].takenBy as Enemy;
                Assert.True(driver.IsDriving());
                Vector3 parked = car.transform.position;

                // A blast nearby: the crew reacts and the car drives off along its path.
                GameEvents.onExplosion(parked + Vector3.back * 5f);
                // Two seconds after the blast the car must be driving and have moved more than 1
                // unit.
                Play.Do("wait 2");
                Assert.True(car.Driving);
                Assert.True(Vector3.Distance(parked, car.transform.position) > 1f);

                ((IHittable)driver).OnHit(new Projectile.HitData { damage = 1000, hitPoint = driver.transform.position, direction = Vector3.forward, source = Player.current });
                // The 1000-damage hit kills the driver. The car's position must not change over
                // the next second, and it must differ from the path's end point, so the car
                // stopped partway along the path.
                Play.Do("wait 3");
                Vector3 stopped = car.transform.position;
                Play.Do("wait 1");

                Assert.False(car.Driving);
                Assert.Equal(stopped, car.transform.position);
                Assert.NotEqual(car.path.GetPoint(1f), stopped);
                // The passenger must no longer be set in a car, yet still be alive.
                Assert.False(passenger.HasCarSet()); // fell off
                Assert.True(passenger.IsAlive());
                Assert.Empty(Engine.Exceptions);
            }
            finally
            {
                World.debugInfo = default;
            }
        }

        [Fact]
        public void AsManyHitsAsItsLifeBringTheHelicopterDownWithItsPilot()
        {
            World.debugInfo = new World.LevelInfo { currentLevel = "Level_BAK_1_2", type = Level.Type.Normal };
            try
            {
                Play.Start();
                Helicopter heli = Object.FindObjectOfType<Helicopter>();
                // Two blasts alert the enemies: the pilot boards and the helicopter takes off.
                Play.Do("click Play\nwait 1");
                // The blast point is 8 units ahead of and 4 below the player, and it is raised
                // twice.
                Vector3 near = Player.current.transform.position + new Vector3(0f, -4f, 8f);
                GameEvents.onExplosion(near);
                GameEvents.onExplosion(near);
                // Eight seconds later the pilot sits in seat 0 and the helicopter has risen above
                // 7 units.
                Play.Do("wait 8");
                Actor pilot = heli.seats[0].takenBy;
                Assert.True(heli.transform.position.y > 7f);

                // Every hit carries damage 10, but the helicopter survives two of them and goes
                // down on the third.
                var hit = new Projectile.HitData { damage = 10, hitPoint = heli.transform.position };
                ((IHittable)heli).OnHit(hit);
                ((IHittable)heli).OnHit(hit);
                Assert.True(heli.AliveCheck());
                ((IHittable)heli).OnHit(hit); // its life is 3
                Play.Do("wait 3");

                Assert.False(heli.AliveCheck());
                // The pilot dies by Explosion, and the tracker counts exactly one kill with that
                // cause.
                Assert.Equal(Actor.DeathCause.Explosion, pilot.CauseOfDeath);
                Assert.Equal(1, The.Tracker.GetKillsByCause(Actor.DeathCause.Explosion));
                // With a precision of 1, the height only has to round to 0 at one decimal place.
                Assert.Equal(0f, heli.transform.position.y, 1); // it fell and rests on the street
                Assert.True(heli.transform.Find("Smoke").gameObject.activeSelf);
                Assert.Empty(Engine.Exceptions);
            }
            finally
            {
                World.debugInfo = default;
            }
        }
    }
}
