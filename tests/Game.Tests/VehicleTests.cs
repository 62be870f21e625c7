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
                Enemy driver = car.seats[0].takenBy as Enemy, passenger = car.seats[1].takenBy as Enemy;
                Assert.True(driver.IsDriving());
                Vector3 parked = car.transform.position;

                // A blast nearby: the crew reacts and the car drives off along its path.
                GameEvents.onExplosion(parked + Vector3.back * 5f);
                Play.Do("wait 2");
                Assert.True(car.Driving);
                Assert.True(Vector3.Distance(parked, car.transform.position) > 1f);

                ((IHittable)driver).OnHit(new Projectile.HitData { damage = 1000, hitPoint = driver.transform.position, direction = Vector3.forward, source = Player.current });
                Play.Do("wait 3");
                Vector3 stopped = car.transform.position;
                Play.Do("wait 1");

                Assert.False(car.Driving);
                Assert.Equal(stopped, car.transform.position);
                Assert.NotEqual(car.path.GetPoint(1f), stopped);
                Assert.False(passenger.HasCarSet()); // fell off
                Assert.True(passenger.IsAlive());
                Assert.Empty(Engine.Exceptions);
            }
            finally
            {
                World.debugInfo = default;
            }
        }
    }
}
