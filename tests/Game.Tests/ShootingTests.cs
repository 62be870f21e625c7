/*
 * These tests fire with scripted touches ("down x y", "wait", "up") and with direct Player and Gun
 * calls, then check kills, ammunition, causes of death, projectile direction and crosshair state.
 * Enemies() sorts the enemies by x, so index 1 is the middle one, the enemy the tests place under
 * the crosshair at screen centre 0.5 0.5. Hold spawns an extra special gun under the camera so its
 * shot can be tested without changing the player's current gun.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ShootingTests
    {
        /// <summary>
        /// Sorting by x keeps the indices stable across calls: 0 is leftmost, 1 the middle and 2
        /// rightmost.
        /// </summary>
        static Enemy[] Enemies() => Object.FindObjectsOfType<Enemy>().OrderBy(e => e.transform.position.x).ToArray();

        [Fact]
        public void HoldingAndReleasingOverTheEnemyUnderTheCrosshairKillsItAndCountsTheKill()
        {
            Play.Start();
            Play.Do("click Play\nwait 1");
            Enemy[] enemies = Enemies(); // the middle one stands under the crosshair

            // The centre is pressed, held 0.6 s and released, which fires once and takes a full
            // magazine of 20 down to 19.
            Play.Do("down 0.5 0.5\nwait 0.6\nup\nwait 1"); // the sniper shoots on release

            Assert.Empty(Engine.Exceptions);
            Assert.False(enemies[1].IsAlive());
            Assert.True(enemies[0].IsAlive() && enemies[2].IsAlive());
            Assert.Equal(1, The.Tracker.GetTotalKills());
            Assert.Equal(19, Player.current.CurrentGun.Bullets);
        }

        [Fact]
        public void HeadshotsOutdamageBodyShotsMissesKillNothingAndAnEmptyMagazineReloadsFirst()
        {
            Play.Start();
            Play.Do("click Play\nwait 1");
            Enemy[] enemies = Enemies();
            Player player = Player.current;
            Gun gun = player.CurrentGun;
            int before = enemies[0].GetComponent<Health>().currentHealth;

            // Each Hit carries only a point, on the head of the left enemy and the body of the
            // right one. Both health losses are measured from the left enemy's starting health,
            // and the head shot must take more.
            player.Shoot(new Hit { point = enemies[0].Character.Head.position }, Vector3.zero);
            player.Shoot(new Hit { point = enemies[2].Character.GetBone(Character.Bones.Body).position }, Vector3.zero);
            Play.Do("wait 0.5");
            Assert.Equal(Actor.DeathCause.Headshot, enemies[0].CauseOfDeath);
            Assert.Equal(Actor.DeathCause.Body, enemies[2].CauseOfDeath);
            Assert.True(before - enemies[0].GetComponent<Health>().currentHealth > before - enemies[2].GetComponent<Health>().currentHealth);
            Assert.Equal(2, The.Tracker.GetTotalKills());

            // This point is far from every enemy, so draining the magazine with it must kill
            // nothing.
            var miss = new Hit { point = new Vector3(10f, 3f, 18f) };
            while (!gun.IsEmpty())
                player.Shoot(miss, Vector3.zero);
            The.Controls.TryToShoot(); // the trigger pulled on the empty magazine fires nothing
            Assert.Equal(0, gun.Bullets);
            // One second after the magazine runs empty it must be full again at 20, with the Fire
            // button's fill back at 1.
            Play.Do("wait 1");
            Assert.Equal(2, The.Tracker.GetTotalKills());
            Assert.True(enemies[1].IsAlive());
            Assert.Equal(20, gun.Bullets); // reloaded, and the fire button's reload fill is full
            Assert.Equal(1f, GameObject.Find("Fire").GetComponent<Image>().fillAmount);

            // Another centre tap then fires and kills the middle enemy, so shooting works again
            // after the reload.
            Play.Do("down 0.5 0.5\nwait 0.6\nup\nwait 1");
            Assert.Equal(19, gun.Bullets);
            Assert.False(enemies[1].IsAlive());
            Assert.Empty(Engine.Exceptions);
        }
        [Fact]
        public void AShotAtTheUsualFixedStepHitsAndOneAtTheSkyFollowsTheCameraRay()
        {
            Play.Start();
            Play.Do("click Play\nwait 1");
            // At the comment's 5 units per 0.02 s step, the projectile flies at 250 units per
            // second. Moving the target a metre further checks that the hit still lands.
            Time.fixedDeltaTime = 0.02f; // the usual step: a projectile flies 5 units in it
            Enemy[] enemies = Enemies();
            enemies[1].transform.position += Vector3.forward; // still under the crosshair, a metre further
            Play.Do("down 0.5 0.5\nwait 0.6\nup\nwait 1");
            Assert.False(enemies[1].IsAlive());

            // The camera is tilted 45 degrees up towards the sky. The new projectile must fly
            // within about 8 degrees of the camera's forward, because the dot product must exceed
            // 0.99.
            Camera.main.transform.rotation = Quaternion.LookRotation(Vector3.up + Vector3.forward);
            Projectile[] before = Object.FindObjectsOfType<Projectile>();
            Player.current.Shoot();
            // Except(before).Single() picks out the one projectile this shot created and fails if
            // there are none or several.
            Rigidbody shot = Object.FindObjectsOfType<Projectile>().Except(before).Single().GetComponent<Rigidbody>();
            Assert.True(Vector3.Dot(Camera.main.transform.forward, shot.velocity.normalized) > 0.99f);
        }

        [Fact]
        public void TheCrosshairSpreadOfAHitDoesNotGrowFrameByFrame()
        {
            Play.Start();
            Play.Do("click Play\nwait 1\ndown 0.5 0.5\nwait 0.6\nup\nwait 1");
            var effect = Object.FindObjectOfType<CrosshairEffect>();
            // _increase is private, so it is read by reflection, and a single hit must leave it at
            // exactly 50.
            float spread = (float)typeof(CrosshairEffect).GetField("_increase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(effect);
            Assert.Equal(50f, spread); // the hit's 50; the scene's return speed is 0
        }

        // Special guns (issue 18): the player's gun of that kind, held and set up as Player.Start does.
        static Gun Hold(Gun.Type type)
        {
            // The gun is parented to the camera and initialised with its data and the player.
            // Player.current.CurrentGun stays as it was.
            GunData data = The.Resources.GetGunData(type);
            Gun gun = Object.Instantiate(data.gun, Camera.main.transform);
            gun.Initialize(data, Player.current);
            return gun;
        }

        [Fact]
        public void AHomingShotFiredBesideTheEnemyUnderTheCrosshairStillHitsIt()
        {
            Play.Start();
            Play.Do("click Play\nwait 1");
            Enemy target = Enemies()[1];
            Gun gun = Hold(Gun.Type.SciFiLauncher);

            // The shot is aimed 4 units above the target, so only a homing shot can still kill it.
            // Afterwards no projectile may remain active.
            gun.Shoot((target.transform.position + new Vector3(0f, 4f, 0f) - gun.GetShootPoint()).normalized, Player.current);
            Play.Do("wait 1");

            Assert.False(target.IsAlive());
            Assert.False(The.Controls.IsProjectileActive());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ATriangleShotSplitsTowardsTheNearestEnemiesAndHitsMoreThanOne()
        {
            Play.Start();
            Play.Do("click Play\nwait 1");
            Gun gun = Hold(Gun.Type.TriangleLauncher);

            // The shot is aimed just above the middle enemy, and more than one kill within 2 s
            // shows the split pieces reached other enemies.
            gun.Shoot((Enemies()[1].transform.position + Vector3.up - gun.GetShootPoint()).normalized, Player.current);
            Play.Do("wait 2");

            Assert.True(The.Tracker.GetTotalKills() > 1);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheRailgunCrosshairLocksOnTheEnemyUnderItOnly()
        {
            string save = Play.Start();
            // The Railgun is stored as the selected sniper and the game restarts from the save, so
            // the player starts holding it.
            Var.save.arsenal.selected_guns[Gun.Category.Sniper] = Gun.Type.Railgun;
            Var.SaveGame();
            Play.Start(save);
            Play.Do("click Play\nwait 1");
            var lockOn = Object.FindObjectOfType<Railgun_Crosshair>();
            Enemy[] enemies = Enemies();

            Assert.Equal(Gun.Type.Railgun, Player.current.CurrentGun.GunType);
            // The lock-on position must equal the middle enemy's ReturnTarget point projected to
            // the screen. After the kill it returns to Vector2.zero and the triangle hides.
            Assert.Equal((Vector2)Camera.main.WorldToScreenPoint(enemies[1].ReturnTarget()), lockOn.GetScreenPos());
            Assert.True(lockOn.triangle.gameObject.activeSelf);

            Play.Do("down 0.5 0.5\nwait 0.6\nup\nwait 1"); // killed, nothing else stands under the crosshair
            Assert.False(enemies[1].IsAlive());
            Assert.Equal(Vector2.zero, lockOn.GetScreenPos());
            Assert.False(lockOn.triangle.gameObject.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
