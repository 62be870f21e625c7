/*
 * Wins a level by striking every enemy through IHittable.OnHit with damage 1000. It then checks
 * that the won cash flies to the cash counter as FlyingCurrency objects. After the flight, and
 * again after a restart from the saved string, the counter must show the saved balance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Issue 19. The level is won through the game's own damage call (IHittable.OnHit), not the touch-to-shot path.
    public class CurrencyTests
    {
        /// <summary>
        /// Reads the first Text found under the cash counter.
        /// </summary>
        static string Counter() => The.Currency.GetCurrency(UICurrencies.Types.Cash).GetComponentInChildren<Text>().text;

        [Fact]
        public void TheWonCashFliesToTheCounterWhichShowsTheSavedBalance()
        {
            string save = Play.Start();
            foreach (Enemy e in Object.FindObjectsOfType<Enemy>())
                ((IHittable)e).OnHit(new Projectile.HitData { damage = 1000, hitPoint = e.transform.position });
            Play.Do("wait 3");
            int cash = Var.save.cash;
            Assert.True(cash > 0);
            Assert.NotEmpty(Object.FindObjectsOfType<FlyingCurrency>());

            Play.Do("wait 10");
            Assert.Empty(Object.FindObjectsOfType<FlyingCurrency>());
            Assert.Equal(cash.ToString(), Counter());

            Play.Start(save);
            Assert.Equal(cash, Var.save.cash);
            Assert.Equal(cash.ToString(), Counter());
        }
    }
}
