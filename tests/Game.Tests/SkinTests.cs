using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Issue 24. Levels are won through the game's own damage call (IHittable.OnHit), not the touch-to-shot path.
    public class SkinTests
    {
        static bool Open(string panel) => Object.FindObjectsOfType<UIPanel>().Any(p => p.name == panel);

        static Gun.Type WinLevel()
        {
            Gun.Type gun = Var.GetSkinConfig().gun;
            foreach (Enemy e in Object.FindObjectsOfType<Enemy>())
                ((IHittable)e).OnHit(new Projectile.HitData { damage = 1000, hitPoint = e.transform.position });
            Play.Do("wait 3");
            Assert.True(Open("LevelCompleted"));
            return gun;
        }

        [Fact]
        public void WonLevelsFillTheSkinTrackAndItsSkinIsThenOwned()
        {
            Play.Start();
            WinLevel();
            Assert.Equal(50, Var.save.player.skin_unlock_progress); // half of the config's limit: no skin yet
            Assert.False(Open("SkinUnlocked"));
            Assert.All(Var.save.arsenal.guns, g => Assert.Empty(g.skins));

            Play.Do("click nextBtn\nwait 3");
            Var.save.arsenal.guns.ForEach(g => g.reward_skin_shown = true); // a player who has seen the reward skins
            Gun.Type gun = WinLevel();
            Assert.True(Open("SkinUnlocked"));
            Assert.Contains(0, Var.save.arsenal.guns.Find(g => g.type == gun).skins);
            Assert.Equal(1, Var.save.cooldowns.GetSkinUnlockIndex(gun)); // the next unlock is the next skin
            Assert.Equal(0, Var.save.player.skin_unlock_progress);

            // The epic skin, offered at its price: refused without the gems, bought with them.
            var skins = Var.save.arsenal.guns.Find(g => g.type == gun).skins;
            int owned = skins.Count;
            UIController.Get.Show(UI.EpicSkinUnlocked);
            Play.Do("click buyBtn");
            Assert.Equal(owned, skins.Count);
            Var.save.AddGems(The.Resources.remoteConfig.epic_skins_price);
            Play.Do("click buyBtn");
            Assert.Equal(0, Var.save.gems);
            Assert.Equal(owned + 1, skins.Count);
        }
    }
}
