using System;
using UnityEngine;

/// <summary>
/// The icon of each upgrade type.
/// </summary>
[Serializable]
public class IconMap : SerializableDictionary<Upgrade.Type, Sprite>
{
}
