/*
 * Kills actors through the game's own hit call and follows the objectives to the level's end. The
 * tracker must count each kill, the HUD must check one slot per kill, and killing every enemy must
 * win so that the next button loads another level. Killing an actor that is not an enemy must fail
 * the level. Open looks for a UIPanel by its object name.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Issue 15. Enemies are killed through the game's own damage call (IHittable.OnHit with the hit's data), not
    // the touch-to-shot path, which another job fills.
    public class ObjectivesTests
    {
        /// <summary>
        /// Damage of 1000 at the actor's own position, which these tests expect to kill in one hit.
        /// </summary>
        static void Hit(Actor actor) =>
            ((IHittable)actor).OnHit(new Projectile.HitData { damage = 1000, hitPoint = actor.transform.position });

        static bool Open(string panel) => Object.FindObjectsOfType<UIPanel>().Any(p => p.name == panel);

        [Fact]
        public void KillingTheLastEnemyWinsAndNextLoadsTheNextLevel()
        {
            Play.Start();
            string first = The.Gameplay.World.Info.currentLevel;
            Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
            for (int i = 0; i < enemies.Length; i++)
            {
                Hit(enemies[i]);
                Play.Do("wait 0.5");
                // GetTotalKills must rise by one per hit, so no kill is missed or counted twice.
                Assert.Equal(i + 1, The.Tracker.GetTotalKills());
                // The HUD checks one slot per kill.
                Assert.Equal(i + 1, Object.FindObjectsOfType<UIGameplayObjectiveElement>().Count(e => e.transform.Find("Check").gameObject.activeSelf));
            }
            Play.Do("wait 3");

            Assert.True(Open("LevelCompleted"));
            Assert.True(Var.save.cash > 0);
            // The completed screen must show the same amount the save now holds.
            Assert.Contains("+" + Var.save.cash + " Cash", UIInput.VisibleTexts());
            Play.Do("click nextBtn\nwait 3");
            Assert.NotEqual(first, The.Gameplay.World.Info.currentLevel);
            Assert.False(Open("LevelCompleted"));
            Assert.Equal(ObjectivesTracker.Status.None, The.Gameplay.Status);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheHudShownAgainStillChecksTheKills()
        {
            Play.Start();
            // Hiding the HUD and showing it again must keep it checking kills.
            UIController.Get.Hide(UI.Gameplay);
            UIController.Get.Show(UI.Gameplay);
            Hit(Object.FindObjectsOfType<Enemy>()[0]);
            Play.Do("wait 0.5");
            Assert.Equal(1, Object.FindObjectsOfType<UIGameplayObjectiveElement>().Count(e => e.transform.Find("Check").gameObject.activeSelf));
        }

        [Fact]
        public void KillingACivilianLosesAndRestartReplaysTheLevel()
        {
            Play.Start();
            string level = The.Gameplay.World.Info.currentLevel;
            // The first actor that is not an Enemy is the victim here.
            Hit(Object.FindObjectsOfType<Actor>().First(a => !(a is Enemy)));
            Play.Do("wait 3");

            Assert.True(Open("LevelFailed"));
            Assert.Contains("An important objective was killed!", UIInput.VisibleTexts());
            // A failed level pays nothing.
            Assert.Equal(0, Var.save.cash);
            Play.Do("click Restart\nwait 3");
            Assert.Equal(level, The.Gameplay.World.Info.currentLevel);
            Assert.False(Open("LevelFailed"));
            Assert.Equal(ObjectivesTracker.Status.None, The.Gameplay.Status);
            // Restart clears the kill count as well as the status.
            Assert.Equal(0, The.Tracker.GetTotalKills());
            Assert.Empty(Engine.Exceptions);
        }
    }
}
