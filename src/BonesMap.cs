using System;
using UnityEngine;

/// <summary>
/// The character's bone Transform for each Character.Bones, set in the Inspector.
/// </summary>
[Serializable]
public class BonesMap : SerializableDictionary<Character.Bones, Transform>
{
}
