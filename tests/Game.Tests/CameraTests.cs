/*
 * Checks through the input script that a drag turns the main camera by more than two degrees. It
 * also checks that holding the Zoom button narrows the field of view, which returns to its start
 * value, to three decimals, once released.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CameraTests
    {
        [Fact]
        public void ADragTurnsTheViewAndTheZoomButtonNarrowsItsFovUntilReleased()
        {
            Play.Start();
            Camera main = Camera.main;
            float yaw = main.transform.eulerAngles.y, fov = main.fieldOfView;

            Play.Do("down 0.5 0.5\ndrag 0.2 0\nup\nwait 0.1");
            Assert.True(Mathf.DeltaAngle(yaw, main.transform.eulerAngles.y) > 2f);

            Play.Do("press Zoom\nwait 0.1");
            Assert.True(main.fieldOfView < fov);
            Play.Do("release Zoom\nwait 0.1");
            Assert.Equal(fov, main.fieldOfView, 3);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
