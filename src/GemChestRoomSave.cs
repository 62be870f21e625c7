using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem chest room's saved state (SaveData.GetGemChestRoom): the suitcases opened on this visit (their purchase
/// ids, 30 + index) and the suitcases' placements.
/// </summary>
[Serializable]
public class GemChestRoomSave
{
    public List<int> purchases = new List<int>();
    public Offsets offsets = new Offsets();

    [Serializable]
    public class Offsets
    {
        public Vector3 head;
        public Vector3 body;
        public Vector3 offsetBeetweenRows;
        public Vector3 offsetOnRow;
        public Vector3 snap;
        public float snapRotation;
    }

    /// <summary>
    /// A new visit of the room: the suitcases opened on the last one close again.
    /// </summary>
    public void OnUnlocked()
    {
        purchases.Clear();
    }
}
