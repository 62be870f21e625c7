/*
 * Saved player progress: a WeaponSave per gun and a level per attachment. Queries find the gun's
 * save by type, then read the slot for an upgrade type. GetAttachment also checks the attachment's
 * entry in the shared AttachmentsData, looked up by enum name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
[Obsolete]
public partial class PlayerProgression
{
    public List<WeaponSave> weapons;
    public List<AttachmentSave> attachments;

    public WeaponSave GetWeaponSave(Gun.Type type) {
        return weapons.FirstOrDefault(x => x.type == type);
    }

    public bool HasAttachment(Gun.Type gun, AttachmentData.Type attachment) {
        // None counts as owned for any gun.
        if (attachment == AttachmentData.Type.None)
            return true;

        // True only when the slot picked by casting the attachment to an upgrade type holds that
        // same attachment.
        return GetWeaponSave(gun).GetAttachment((Upgrade.Type)attachment) == attachment;
    }

    public int GetAttachmentLevel(AttachmentData.Type attachment) {
        // The saved level of the attachment, looked up by enum name.
        return attachments.Find(x => x.id == attachment.ToString()).level;
    }

    public void UpgradeAttachment(AttachmentData.Type attachment, int increase = 1) {
        string idAttach = attachment.ToString();
        AttachmentsData.Data attachData = The.Resources.attachmentsData.map[idAttach];
        // For example, level 2 with the default increase becomes 3.
        attachments.Find(x => x.id == idAttach).level += increase;
    }

    public int GetUpgradeLevel(Gun.Type gun, Upgrade.Type upgrade) {
        return (int)GetAttachment(gun, upgrade);
    }

    public AttachmentData.Type GetAttachment(Gun.Type gun, Upgrade.Type type) {
        AttachmentsData attachmentData = The.Resources.attachmentsData;
        // First throws when no save exists for this gun.
        WeaponSave save = weapons
          .First(x => x.type == gun);

        AttachmentData.Type attachment = save.GetAttachment(type);
        // Attachments whose data entry has spot None read as None.
        return attachmentData.GetAttachmentData(attachment.ToString()).spot == AttachmentSpot.None
          ? AttachmentData.Type.None
          : attachment;
    }


    public bool CanUseUpgrade(Gun.Type type, Upgrade.Type upgrade) {
        bool hasSlot = weapons.FirstOrDefault(x => x.type == type).slots[upgrade];

        return hasSlot;
    }



}
