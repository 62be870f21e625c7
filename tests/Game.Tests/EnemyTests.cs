/*
 * Checks enemy behaviour in a started level. Two nearby blasts must alert every enemy, whose shots
 * then hurt the player and move the HUD bar. Aiming with one axis disabled must keep that axis
 * where a full aim put it. Leaving a targeting or hiding stance must clear both stance flags, and
 * a body accessory must hang from the body bone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
            // The handler is removed in finally so it does not keep counting in later tests.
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

        [Fact]
        public void AnEnemyAimsAFreeAxisAsWithBothFreeAndLeavesNoOtherStanceOn()
        {
            Play.Start();
            Enemy enemy = Object.FindObjectsOfType<Enemy>()[0];
            // The private weaponHandler is read by reflection so single axes can be switched off.
            var aim = (Humanoid.WeaponHandler)typeof(Humanoid).GetField("weaponHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(enemy);
            Animator animator = enemy.GetComponent<Animator>();
            Transform head = Player.current.GetComponent<Character>().Head;
            enemy.UpdateAim(head);
            // The pitch and yaw from an unrestricted aim are the reference values.
            float pitch = animator.GetFloat(Character.float_target_y), yaw = animator.GetFloat(Character.float_target_x);

            aim.disableYaw = true; // pitch alone
            // Writing 5 first gives the check its meaning: with yaw disabled, UpdateAim must bring
            // the pitch back to the full-aim value.
            animator.SetFloat(Character.float_target_y, 5f);
            enemy.UpdateAim(head);
            Assert.Equal(pitch, animator.GetFloat(Character.float_target_y), 3);
            aim.disableYaw = false;
            aim.disablePitch = true; // yaw alone
            // In the same way, 5 is written to yaw, which UpdateAim must restore while pitch is
            // disabled.
            animator.SetFloat(Character.float_target_x, 5f);
            enemy.UpdateAim(head);
            Assert.Equal(yaw, animator.GetFloat(Character.float_target_x), 3);

            // From targeting or hiding to moving or standing, neither stance stays on.
            foreach (Character.AnimationType from in new[] { Character.AnimationType.Targeting, Character.AnimationType.Hide })
                foreach (Character.AnimationType to in new[] { Character.AnimationType.Move, Character.AnimationType.Stand })
                {
                    // All four pairs of a from-stance and a to-stance are tried, and after each
                    // pair both the targeting and hide bools must be false.
                    enemy.SetAnimation(from);
                    enemy.SetAnimation(to);
                    Assert.False(animator.GetBool(Character.bool_targeting) || animator.GetBool(Character.bool_hide));
                }
        }

        [Fact]
        public void ABodyAccessoryIsWornOnTheBody()
        {
            Play.Start();
            Character character = Object.FindObjectsOfType<Enemy>()[0].Character;
            // The design has a single accessory, index 0 on the Body slot, for the Tucker type.
            character.UpdateCharacter(new ActorDesign { type = Actors.Tucker, accessories = new List<Design.AccessoryIndex> { new Design.AccessoryIndex { bone = Character.Accessories.Body, index = 0 } } });
            // The accessory whose name starts with Vest must be a direct child of the body bone.
            Assert.Equal(character.GetBone(Character.Bones.Body), character.GetComponentsInChildren<Accessory>().Single(a => a.name.StartsWith("Vest")).transform.parent);
        }
    }
}
