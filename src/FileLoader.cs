using UnityEngine;

/// <summary>
/// Loads a file of the game's content by kind, resource folder and name (e.g. "LEVEL/Level_FOR_1_2").
/// </summary>
public static class FileLoader
{
    public enum Type
    {
        LEVEL
    }

    public enum Resource
    {
        NONE
    }

    public static GameObject LoadFile(Type type, Resource resource, string name)
    {
        string folder = resource == Resource.NONE ? type.ToString() : type + "/" + resource;
        return Resources.Load<GameObject>(folder + "/" + name);
    }
}
