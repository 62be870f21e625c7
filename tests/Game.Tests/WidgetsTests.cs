/*
 * This test checks Utilities.ToRomanNumeral on 14, 1994 and 0. It also checks that
 * UISlicedProgress tweens its fill over time and sets its width to that fraction of the parent's
 * width.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WidgetsTests
    {
        [Fact]
        public void RomanNumeralsAndAProgressFill()
        {
            Play.Start();
            Assert.Equal("XIV", Utilities.ToRomanNumeral(14));
            Assert.Equal("MCMXCIV", Utilities.ToRomanNumeral(1994));
            Assert.Equal("0", Utilities.ToRomanNumeral(0));

            var parent = new GameObject("Bar", typeof(RectTransform));
            var fill = new GameObject("Fill", typeof(RectTransform)).AddComponent<UISlicedProgress>();
            fill.transform.SetParent(parent.transform, false);
            fill.SetFill(0f);
            fill.DOFill(0.5f, 1f);
            Play.Do("wait 0.5");
            // Halfway through the one-second tween, the fill must lie between 0.1 and 0.4 rather
            // than at exactly 0.25.
            Assert.InRange(fill.GetFill(), 0.1f, 0.4f);
            Play.Do("wait 0.6");
            Assert.Equal(0.5f, fill.GetFill());
            // A fill of 0.5 gives a sizeDelta width of half the parent's rect width.
            Assert.Equal(((RectTransform)parent.transform).rect.width / 2f, ((RectTransform)fill.transform).sizeDelta.x);
        }
    }
}
