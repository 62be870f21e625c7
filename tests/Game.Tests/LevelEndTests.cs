/*
 * Plays a sniper level through the input script. Aim presses at the centre, drags by the given
 * offsets and releases; Fire presses, holds for 0.6 seconds, releases and waits a second. The
 * tests check a win, a loss through the player's death, and the gem box's gems flying to the
 * counter.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Issues 12, 13, 15, 19 and 24 through the host's input: aim by drag, fire by holding and releasing (a sniper).
    public class LevelEndTests
    {
        const string Fire = "down 0.5 0.5\nwait 0.6\nup\nwait 1\n";
        static string Aim(string dx, string dy) => "down 0.5 0.5\ndrag " + dx + " " + dy + "\nup\nwait 0.5\n";

        [Fact]
        public void ShootingEveryEnemyWinsFramesTheLastKillAndOpensTheAssaultCategory()
        {
            Play.Start();
            Enemy[] enemies = Object.FindObjectsOfType<Enemy>().OrderBy(e => e.transform.position.x).ToArray();
            // The player fires at the opening view, drags by 0.3 and fires, then drags back by 0.6
            // and fires: three shots for the three kills and the three checked slots asserted
            // below.
            Play.Do("click Play\nwait 1\n" + Fire + Aim("0.3", "0") + Fire + Aim("-0.6", "0") + Fire + "wait 3");

            Assert.Equal(ObjectivesTracker.Status.Win, The.Gameplay.Status);
            Assert.All(enemies, e => Assert.False(e.IsAlive())); // the left one carries a key, which stops no bullet
            Assert.Equal(3, Object.FindObjectsOfType<UIGameplayObjectiveElement>().Count(e => e.transform.Find("Check").gameObject.activeSelf));
            Transform cam = Camera.main.transform;
            // The camera must end within one degree of enemies[0], the one with the smallest x,
            // which the test takes as the last kill.
            Assert.True(Vector3.Angle(cam.forward, enemies[0].transform.position - cam.position) < 1f);
            Assert.Contains("Assault rifles unlocked!", UIInput.VisibleTexts()); // the next level is the first automatic one
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ThePlayersDeathFailsTheLevelWithItsReason()
        {
            Play.Start();
            GameEvents.onPlayerKilled(Player.current, new Projectile.HitData());
            Play.Do("wait 3");

            Assert.Contains("You were killed!", UIInput.VisibleTexts());
            Play.Do("click Restart\nwait 3");
            Assert.Equal(ObjectivesTracker.Status.None, The.Gameplay.Status);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheGemBoxGemsFlyToTheCounter()
        {
            Play.Start();
            Text counter = The.Currency.GetCurrency(UICurrencies.Types.Gems).GetComponentInChildren<Text>();
            Play.Do("click Play\nwait 1\n" + Aim("0.42", "-0.036") + Fire);

            // The save holds the 10 gems at once while the counter still reads 0; it catches up
            // only after the flying gems land.
            Assert.Equal(10, Var.save.gems);
            Assert.Equal("0", counter.text);
            Assert.NotEmpty(Object.FindObjectsOfType<FlyingCurrency>());
            Play.Do("wait 10");
            Assert.Empty(Object.FindObjectsOfType<FlyingCurrency>());
            Assert.Equal("10", counter.text);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
