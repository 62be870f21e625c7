/*
 * ScriptableObject holding per-index layout entries for a chest reward's parent, icon, cost icon
 * and the two text labels. Save stores an entry as JSON in PlayerPrefs under a key built from its
 * index. Load prefers that stored JSON and otherwise falls back to the asset's data array.
 * Reposition applies whatever Load returns, so a saved entry always overrides the asset default.
 */
using TMPro;
using UnityEngine;

public class GemChestRoomRewardOffset : ScriptableObject
{
    /// <summary>
    /// The struct is marked serializable so that JsonUtility can write and read it in Save and
    /// Load.
    /// </summary>
    [System.Serializable]
    public struct Data
    {
        public Vector3 parentPos;
        public Vector3 parentScale;
        public Vector3 iconPos;
        public Vector3 iconScale;
        public Vector3 ciconPos;
        public Vector3 ciconScale;
        public Vector3 ctextPos;
        public float ctextFont;
        public Vector3 textPos;
        public float textFont;
    }
    public Data[] data;

    public void Save(int index, Data d)
    {
        PlayerPrefs.SetString("GemChestRoomRewardOffset_" + index, JsonUtility.ToJson(d));
    }

    public Data Load(int index)
    {
        // With no saved key, index must be within the data array.
        if (PlayerPrefs.HasKey("GemChestRoomRewardOffset_" + index) == false)
            return data[index];

        return JsonUtility.FromJson<Data>(PlayerPrefs.GetString("GemChestRoomRewardOffset_" + index));
    }

    /// <summary>
    /// Places a suitcase's reward parts (parent, icon, text) and cost parts (icon, text) as entry index says.
    /// </summary>
    public void Reposition(int index, Transform parent, Transform icon, Transform cicon, TMP_Text ctext, TMP_Text text)
    {
        var d = Load(index);
        parent.localPosition = d.parentPos;
        parent.localScale = d.parentScale;
        icon.localPosition = d.iconPos;
        icon.localScale = d.iconScale;
        cicon.localPosition = d.ciconPos;
        cicon.localScale = d.ciconScale;
        ctext.transform.localPosition = d.ctextPos;
        ctext.fontSize = d.ctextFont;
        text.transform.localPosition = d.textPos;
        text.fontSize = d.textFont;
    }
}
