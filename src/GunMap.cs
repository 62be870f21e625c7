using System;

/// <summary>
/// The gun selected in each category, as the save keeps it.
/// </summary>
[Serializable]
public class GunMap : SerializableDictionary<Gun.Category, Gun.Type>
{
}
