/*
 * Opens the key and gem suitcase rooms in a started session and taps their suitcases to check
 * spending, rewards and refusals against Var.save. Rewards sums cash, gems and every gun's
 * unlocked parts, so any kind of reward raises it. KeyRoom sets the key count before showing the
 * room and then waits a second, so the taps land on a built panel.
 */
using System.Linq;
using StandIn;
using Xunit;

namespace Game.Tests
{
    // The rooms' suitcases stand before the camera: the key room's middle one at (0.5, 0.5), the gem room's at
    // (0.25, 0.5) (paid in gems: 20 for 30) and (0.5, 0.5) (paid in cash: 100 for 250).
    public class ChestRoomTests
    {
        /// <summary>
        /// The sum only shows that something was gained, so tests compare it with an earlier value
        /// or with zero rather than with a set amount.
        /// </summary>
        static int Rewards() => Var.save.cash + Var.save.gems + Var.save.arsenal.guns.Sum(g => g.unlocked_parts.Count);

        static UIChestRoom KeyRoom(int keys)
        {
            Play.Start();
            Var.save.keys = keys;
            var room = UIController.Get.ShowAndReturn<UIChestRoom>(UI.ChestRoom);
            Play.Do("wait 1");
            return room;
        }

        [Fact]
        public void AKeyOpensASuitcaseAndGivesItsReward()
        {
            KeyRoom(3);
            int before = Rewards();
            Play.Do("tap 0.5 0.5\nwait 1");
            // Three keys minus the one the tap spent.
            Assert.Equal(2, Var.save.keys);
            Assert.True(Rewards() > before);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void WithNoKeyLeftATapOpensNothingUntilTheRefill()
        {
            KeyRoom(0);
            Play.Do("tap 0.5 0.5\nwait 1");
            // Zero shows that the fresh save held no cash, gems or parts and that the keyless tap
            // gave nothing.
            Assert.Equal(0, Rewards());

            // The refill by the room's rewarded-ad button.
            Play.Do("click WatchAd\nwait 1\ntap 0.5 0.5\nwait 1");
            // After the refill and one tap, two keys remain: the refill gives three and the tap
            // spends one.
            Assert.Equal(2, Var.save.keys);
            Assert.True(Rewards() > 0);
        }

        [Fact]
        public void ASuitcaseIsBoughtAtItsPrice()
        {
            Play.Start();
            Var.save.gems = 50;
            UIController.Get.Show(UI.GemChestRoom);
            Play.Do("wait 1\ntap 0.25 0.5\nwait 1.5");
            // 50 gems, minus the 20 price, plus the 30 the suitcase holds, comes to 60.
            Assert.Equal(50 - 20 + 30, Var.save.gems);
            UIController.Get.Hide(UI.GemChestRoom);
            Assert.Equal(new[] { 30 }, Var.save.GetGemChestRoom().purchases); // kept in the save on leaving
        }

        [Fact]
        public void PartsUpToTheRequirementUnlockTheGunAndEmptyTheBar()
        {
            Play.Start();
            UIController.Get.Show(UI.GemChestRoom);
            Play.Do("wait 1\nclick watchAd\nwait 1.5\nclick Claim\nwait 1"); // the ad's 5 parts, the AWP's 5
            Assert.True(Var.save.arsenal.guns.Exists(g => g.type == Gun.Type.AWP && g.unlocked));
            // epic_parts is back at zero because the parts went into the unlock rather than
            // staying counted.
            Assert.Equal(0, Var.save.arsenal.epic_parts);
            // The bar is read by reflection from the panel's private progress field; an x scale of
            // zero means it emptied after the unlock.
            var bar = (UnityEngine.Transform)typeof(UIGemChestRoom).GetField("progress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(UIController.Get.GetPanel<UIGemChestRoom>(UI.GemChestRoom));
            Assert.Equal(0f, bar.localScale.x);
        }

        [Fact]
        public void ASuitcaseIsRefusedWithoutItsPrice()
        {
            Play.Start();
            Var.save.cash = 99;
            UIController.Get.Show(UI.GemChestRoom);
            Play.Do("wait 1\ntap 0.5 0.5\nwait 1.5");
            // 99 is one short of the 100 price, so the cash stays and no purchase is recorded.
            Assert.Equal(99, Var.save.cash);
            Assert.Empty(Var.save.GetGemChestRoom().purchases);
        }
    }
}
