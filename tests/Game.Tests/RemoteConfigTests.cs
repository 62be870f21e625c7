/*
 * The test registers a JSON TextAsset under "SayKit/config" and reloads the host scene, then
 * checks what lands in The.Resources.remoteConfig. A field the JSON names takes the file's value,
 * and a field it leaves out keeps the SayKitGameConfig default.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class RemoteConfigTests
    {
        [Fact]
        public void TheConfigFileSetsTheNoAdsCadenceAndAMissingFieldKeepsItsDefault()
        {
            Play.Start();
            UINoAdsOffer Offer() => UIController.Get.GetPanel<UINoAdsOffer>(UI.NoAdsOffer);
            // By default the offer starts at level 2, so at the start level ShowIfDue must leave
            // the panel hidden.
            Assert.Equal(2, The.Resources.remoteConfig.ui_no_ads_offer_level);
            UINoAdsOffer.ShowIfDue();
            Assert.False(Offer().gameObject.activeSelf);

            // The same start with a config file that opens the offer from the current level and names no cooldown.
            Assets.Register("SayKit/config", new TextAsset("{\"ui_no_ads_offer_level\": " + Var.save.level + "}"));
            // Reloading the scene and running one second reads the registered config again.
            SceneManager.LoadScene(Host.Scene.Name);
            Engine.Run(1f);

            // A fresh SayKitGameConfig supplies the default that the missing cooldown field must
            // keep.
            Assert.Equal(new SayKitGameConfig().ui_no_ads_offer_old_user_cooldown, The.Resources.remoteConfig.ui_no_ads_offer_old_user_cooldown);
            UINoAdsOffer.ShowIfDue();
            Assert.True(Offer().gameObject.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
