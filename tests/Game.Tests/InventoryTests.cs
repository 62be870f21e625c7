/*
 * Selects guns in the inventory by clicking its slots and checks the locked case, the owned case
 * and the damage bar. It then checks that the selection carries into the next level. After each
 * change to the save the inventory is exited and shown again, so the panel is rebuilt from the
 * save.
 */
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class InventoryTests
    {
        [Fact]
        public void AnOwnedGunChosenInTheInventoryIsHeldInTheNextLevel()
        {
            Play.Start(); // a sniper level: the inventory opens on the Sniper tab (Sniper, AWP)
            UIController.Get.Show(UI.Inventory);
            Play.Do("wait 0.5\nclick Slot1"); // the AWP, locked
            // Clicking a locked gun leaves the Sniper selected.
            Assert.Equal(Gun.Type.Sniper, Var.save.arsenal.selected_guns[Gun.Category.Sniper]);
            Assert.True(((GameObject)typeof(UIInventoryItemSlot).GetField("empty", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(GameObject.Find("Slot1").GetComponent<UIInventoryItemSlot>())).activeSelf); // its empty frame

            // Ownership of the AWP is set straight in the save, with its lists created empty.
            Var.save.arsenal.guns.Add(new GunSave { type = Gun.Type.AWP, unlocked = true, attachments = new(), skins = new(), unlocked_parts = new() });
            Play.Do("click ExitInventory");
            UIController.Get.Show(UI.Inventory);
            Play.Do("wait 0.5\nclick Slot1");
            Assert.Equal(Gun.Type.AWP, Var.save.arsenal.selected_guns[Gun.Category.Sniper]);
            float damage = DamageBar();

            // A raised damage level shows in the bar.
            Var.save.arsenal.attachments.Add(new AttachmentSave { id = "awp_damage", level = 2 });
            Play.Do("click ExitInventory");
            UIController.Get.Show(UI.Inventory);
            Assert.True(DamageBar() > damage);

            Play.Do("click ExitInventory");
            Gameplay.SetNextLevel();
            Play.Do("wait 3");
            Assert.Equal(Gun.Type.AWP, Player.current.CurrentGun.GetData().type);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>
        /// Reads, by reflection, the fill of the Stat0 item's private fillCurrent image, which the
        /// test takes as the damage bar.
        /// </summary>
        static float DamageBar() =>
            ((Image)typeof(UIInventoryItemStat).GetField("fillCurrent", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(GameObject.Find("Stat0").GetComponent<UIInventoryItemStat>())).fillAmount;
    }
}
