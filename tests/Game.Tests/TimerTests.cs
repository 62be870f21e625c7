using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Issue 30: a ButtonTimer counts down and its callback ends the offer when the time is up.
    public class TimerTests
    {
        [Fact]
        public void TheChestRoomsAdTimerCountsDownAndItsCallbackHidesTheButtonAtZero()
        {
            Play.Start();
            UIController.Get.Show(UI.ChestRoom);
            GameObject ad = GameObject.Find("WatchAd");
            Play.Do("wait 5");
            Assert.True(ad.activeSelf);
            Assert.Equal("0:4", ad.transform.Find("Timer").GetComponent<Text>().text);
            Play.Do("wait 6");
            Assert.False(ad.activeSelf);
        }
    }
}
