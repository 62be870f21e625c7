using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.Serialization;
using Sirenix.OdinInspector;
using System;

public class AttachmentsData : ScriptableObject
{
    public List<Data> data;

    /// <summary>
    /// Keyed by id. PlayerProgression looks attachments up here by enum name.
    /// </summary>
    public Dictionary<string, Data> map;
    public List<Data> copyTest;

    /// <summary>
    /// Replaces data with a new list holding copyTest's entries. The previous entries are dropped.
    /// </summary>
    public void MoveFromCopyToReal() {
        data = new List<Data>();
        data.AddRange(copyTest);
    }

    /// <summary>
    /// "copia" los upgrades de un arma a otra, con precaucion, destructivo
    /// </summary>
    /// <param name="from">de donde se importa</param>
    /// <param name="to">a donde se importa</param>
    public void Copy(Gun.Type from, Gun.Type to) {
        // FindAll returns a separate list, so appending to data inside the loop is allowed. Each
        // copy keeps its id, so the source and target entries share ids.
        foreach (var x in data.FindAll(x => x.supportedGun == from)) {
            Data d = x;
            d.supportedGun = to;
            data.Add(d);
        }
        for (int i = 0; i < copyTest.Count; i++) {
            // Data is a struct, so the edited copy must be written back.
            Data d = copyTest[i];
            d.id = "";
            d.idIsSet = false;
            d.ConfirmId();
            copyTest[i] = d;
            Debug.Log(copyTest[i].id);
        }
    }

    public bool ContainsData(string id) {
        // Find returns a default Data with a null id when nothing matches, so any non-null id then
        // gives false.
        return data.Find(x => x.id == id).id == id;
    }

    public void Sort(Gun.Type sortBy) {
        // Entries for sortBy come first, then each of the two groups is ordered by upgrade type.
        data = data.OrderByDescending(x => x.supportedGun == sortBy).ToList();
        data = data.GroupBy(x => x.supportedGun == sortBy).SelectMany(g => g.OrderBy(x => x.upgrade.type)).ToList();
    }

    public Data GetAttachmentData(string id) {
        // Returns a default Data when no id matches.
        return data.Find(x => x.id == id);
    }

    [System.Serializable]
    public struct Data
    {
        public Gun.Type supportedGun;
        public string id;
        public string name;
        [TextArea]
        public string description;
        public AttachmentSpot spot;
        public GameObject prefab;
        public Sprite crosshairUpgrade;
        public float min;
        public float max;
        public Upgrade upgrade;
        [HideInInspector]
        public bool idIsSet;

        public void ConfirmId() {
            idIsSet = true;
        }

        public void RevokeId() {
            idIsSet = false;
        }

        /// <summary>
        /// The id is built before the name is rewritten. "Red Dot" with upgrade type 2 gives id
        /// "reddot" and name "red_dot_2".
        /// </summary>
        public void GenerateId() {
            id = name.ToLower().Replace(" ", "");
            this.name = name.ToLower().Replace(" ", "_") + "_" + (int)upgrade.type;
        }

        string FoldoutTitle() {
            if (name == "Cuenco inverso")
                Debug.Log("saber");
            return name + " (" + supportedGun.ToString() + ")";
        }

        public string GetTitleRoman(int level) {
            // Appends one 'I' per upgrade level, e.g. level 3 gives "Scope III". A negative level
            // throws.
            return name + " " + new String('I', level);
        }

        /// <summary>
        /// Every '&amp;' becomes value, e.g. "Adds &amp; damage" with 5 gives "Adds 5 damage".
        /// </summary>
        public string GetDescription(int value) {
            string d = description;
            for (int i = 0; i < d.Length; i++) {
                if (d[i] == '&') {
                    d = d.Remove(i, 1).Insert(i, value.ToString());
                }
            }

            return d;
        }
    }

    [System.Serializable]
    public class Requirement
    {
        public string attachmentId;

        public bool IsFullfilled() {
            return false;
        }
    }
}
