/*
 * Serializable per-gun save record covering unlock, type, attachments, skins, selection, unlocked
 * parts and a shown flag.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GunSave
{
    public bool unlocked;
    public Gun.Type type;
    public List<string> attachments;
    public List<int> skins;
    public int selected_skin;
    public List<int> unlocked_parts;
    public bool reward_skin_shown;
}
