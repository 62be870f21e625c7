/*
 * These tests drive the shop with scripted clicks. They cover declined billing, packs bought with
 * gems, the no-ads offer and how often it shows across levels, a paid pack, and the watch-ad
 * button's countdown and reward.
 */
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        [Fact]
        public void BillingDeclinesAndGemPacksNeedTheirGems()
        {
            Play.Start();
            string failed = null;
            Action<string> onFailed = key => failed = key;
            // The handler records the key of the failed purchase and is removed in finally, so it
            // never outlives this test.
            GameEvents.onPurchaseFailed += onFailed;
            try
            {
                int gems = Var.save.gems;
                // Without Billing.TestPaid the purchase of gems_small is declined, reported by
                // key, and the gem count stays the same.
                Play.Do("click Shop\nclick gems_small\nwait 0.5");
                Assert.Equal("gems_small", failed);
                Assert.Equal(gems, Var.save.gems);

                // gems_pack costs 50 gems: at 49 nothing happens, and at 50 the balance drops to
                // 0.
                Var.save.gems = 49;
                Play.Do("click gems_pack");
                Assert.Equal(49, Var.save.gems);
                Var.save.gems = 50;
                Play.Do("click gems_pack");
                Assert.Equal(0, Var.save.gems);

                // The no-ads Buy is declined as well, so NoAds stays false and the offer panel
                // still closes.
                UIController.Get.Show(UI.NoAdsOffer);
                Play.Do("click Buy\nwait 0.5");
                Assert.False(Purchaser.Instance.NoAds);
                Assert.False(UIController.Get.GetPanel<UINoAdsOffer>(UI.NoAdsOffer).gameObject.activeSelf);
                Assert.Empty(Engine.Exceptions);
            }
            finally
            {
                GameEvents.onPurchaseFailed -= onFailed;
            }
        }

        [Fact]
        public void TheNoAdsOfferWaitsItsCooldownAcrossLevels()
        {
            string save = Play.Start();
            // The offer shown at level 3 must be remembered across the restart, so at the same
            // level it stays hidden. At level 6, three levels on, it shows again.
            Var.save.level = 3; // the config: from level 2, every 3 levels
            Var.SaveGame(); // as a won level saves
            UINoAdsOffer.ShowIfDue();
            Play.Start(save); // the next level reloads the scene and the save
            UINoAdsOffer.ShowIfDue();
            Assert.False(UIController.Get.GetPanel<UINoAdsOffer>(UI.NoAdsOffer).gameObject.activeSelf);
            Var.save.level = 6;
            UINoAdsOffer.ShowIfDue();
            Assert.True(UIController.Get.GetPanel<UINoAdsOffer>(UI.NoAdsOffer).gameObject.activeSelf);
        }

        [Fact]
        public void APaidPurchaseAddsThePack()
        {
            Play.Start();
            int gems = Var.save.gems;

            // TestPaid marks gems_big as paid, so the click buys it and adds 600 gems.
            Billing.TestPaid("gems_big");
            Play.Do("click Shop\nclick gems_big\nwait 0.5");

            Assert.Equal(gems + 600, Var.save.gems);
        }

        [Fact]
        public void AWatchAdButtonCountsDownThenRewards()
        {
            Play.Start();
            var go = new GameObject("WatchAd");
            var timer = go.AddComponent<ButtonTimer>();
            var text = new GameObject("Time").AddComponent<Text>();
            // Host.Scene.Set fills the timer's private _text field with the Text component built
            // here.
            Host.Scene.Set(timer, "_text", text);
            var button = go.AddComponent<WatchAdButton>();
            button._watchAd = new GameObject("Watch");
            button._waitForAd = new GameObject("Wait");
            bool rewarded = false, lapsed = false;

            // Setup with a 5-second timer must return true, and after 2 s the label reads "0:2".
            // Clicking then rewards the player without the lapse callback and deactivates the
            // button.
            Assert.True(button.Setup("test", () => rewarded = true, () => lapsed = true, 5f));
            Play.Do("wait 2");
            Assert.Equal("0:2", text.text);
            Assert.True(UIInput.Click("WatchAd"));
            Play.Do("wait 1");

            Assert.True(rewarded);
            Assert.False(lapsed || go.activeSelf);
        }
    }
}
