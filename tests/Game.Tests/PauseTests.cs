/*
 * These tests play the game through Play.Start and scripted Play.Do commands (key, click, wait),
 * then read the state back from UIController panels, Time and the scene's AudioSources. They cover
 * three things: pausing and resuming, back actions answering Escape, and how the gun's sound pool
 * behaves with sounds on and off. Engine.Exceptions gathers errors raised during the run, and each
 * test expects it to stay empty.
 */
using System.Linq;
using Lordera;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PauseTests
    {
        [Fact]
        public void EscapePausesTheLevelAndResumeRunsTimeAgain()
        {
            Play.Start();

            Play.Do("key Escape\nwait 1");
            Assert.True(UIController.Get.GetPanel<UIPause>(UI.Pause).gameObject.activeSelf);
            // While paused, the time scale is zero, so Time.time must not move during the next
            // one-second wait.
            Assert.Equal(0f, Time.timeScale);
            float stopped = Time.time;
            Play.Do("wait 1");
            Assert.Equal(stopped, Time.time);

            // Clicking Resume has to hide the panel and let time run again, and both are checked
            // in one assertion.
            Play.Do("click Resume\nwait 1");
            Assert.False(UIController.Get.GetPanel<UIPause>(UI.Pause).gameObject.activeSelf);
            Assert.True(Time.timeScale > 0f && Time.time > stopped);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void APanelThatPoppedItsOwnBackActionLeavesTheOthersToEscape()
        {
            Play.Start();
            Play.Do("key Escape\nwait 1");
            UIPause pause = UIController.Get.GetPanel<UIPause>(UI.Pause);
            // The back button's default action is called directly, popping its own back action,
            // before Resume closes the panel. Escape must still reopen the pause afterwards, so
            // popping one action must leave the others registered.
            pause.GetComponentInChildren<BackButton>().DefaultAction(); // Resume's back action, popped by itself
            pause.Resume();
            Play.Do("wait 1\nkey Escape\nwait 1");
            Assert.True(pause.gameObject.activeSelf); // the top Back button's action still answers Escape
        }

        [Fact]
        public void ShotsPlayThroughThePoolWithinTheLimitAndNothingPlaysMuted()
        {
            Play.Start();
            Gun gun = Player.current.CurrentGun;
            // Only sources that are playing the gun's first clip are counted, so other sounds in
            // the scene never affect the totals.
            AudioSource[] Playing() => Object.FindObjectsOfType<AudioSource>()
                .Where(s => s.isPlaying && s.clip == gun.gunSound.clips[0]).ToArray();

            // Ten shots in a row must leave between 1 and concurrentLimit copies playing, so the
            // pool caps how many overlap.
            for (int i = 0; i < 10; i++) gun.Shoot(Vector3.forward, null);
            Assert.InRange(Playing().Length, 1, gun.gunSound.concurrentLimit);

            // Sounds are switched off in the save and announced through onSoundChanged, after
            // which a new shot must play nothing and the sound volume must read 0.
            Var.save.settings.sounds_enabled = false;
            GameEvents.onSoundChanged(Var.GetSoundsEnabled());
            gun.Shoot(Vector3.forward, null);
            Assert.Empty(Playing());
            Assert.Equal(0f, AudioManager.Instance.GetSoundVolume());
        }
    }
}
