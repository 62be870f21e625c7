using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EnemyTests
    {
        [Fact]
        public void AnAlertedEnemyShootsThePlayer()
        {
            Play.Start();
            Player player = Player.current;
            int hits = 0;
            System.Action<Player, Projectile.HitData> onHit = (p, d) => hits++;
            GameEvents.onPlayerHit += onHit;
            try
            {
                // Two blasts near the player: the enemies go from calm to confused to alerted.
                Vector3 near = player.transform.position + new Vector3(0f, -4f, 8f);
                GameEvents.onExplosion(near);
                GameEvents.onExplosion(near);
                Assert.All(Object.FindObjectsOfType<Enemy>(), e => Assert.Equal(Actor.MentalState.Alerted, e.Mental));
                Play.Do("wait 4");

                Assert.True(hits > 0);
                Assert.True(player.Health.currentHealth < player.Health.maxHealth);
                // The HUD's health bar follows.
                Assert.Equal(player.Health.Percentage(), Object.FindObjectOfType<UIPlayerHealthbar>().GetComponentInChildren<UISlicedProgress>().GetFill());
                Assert.Empty(Engine.Exceptions);
            }
            finally
            {
                GameEvents.onPlayerHit -= onHit;
            }
        }
    }
}
