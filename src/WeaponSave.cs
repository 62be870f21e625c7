/*
 * Per-gun save holding an unlock flag and attachment slots. Slots hold an attachment per upgrade
 * index and report, by upgrade type, whether that slot is available.
 */
using UnityEngine;
using System;

[System.Serializable]
[Obsolete]
public class WeaponSave
{
    public Gun.Type type;
    public bool unlocked;
    public AttachmentSlot slots;

    public void InitSlots() {
        slots = new AttachmentSlot();
    }

    public AttachmentSlot GetSlots() {
        return slots;
    }

    public void SetAttachment(Upgrade.Type upgrade, AttachmentData.Type attach) {
        slots[(int)upgrade] = attach;
    }

    public AttachmentData.Type GetAttachment(Upgrade.Type upgrade) {
        // Unavailable slots read as None, whatever they store.
        if (!HasSlot(upgrade)) {
            return AttachmentData.Type.None;
        }
        return (slots[(int)upgrade]);
    }

    public bool HasSlot(Upgrade.Type upgrade) {
        return slots[upgrade];
    }


}
