using System;
using UnityEngine;

/// <summary>
/// Sprites by name.
/// </summary>
[Serializable]
public class SpriteMap : SerializableDictionary<string, Sprite>
{
}
