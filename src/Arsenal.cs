/*
 * Serializable save container holding the selected gun map, saved guns, attachments and epic parts
 * count.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public partial class Arsenal
{
    public GunMap selected_guns;
    public List<GunSave> guns;
    public List<AttachmentSave> attachments;
    public int epic_parts;
}
