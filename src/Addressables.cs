using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The game's addressable content, read by key (its path) from the asset registry.
/// </summary>
public static class Addressables
{
    /// <summary>
    /// Every asset of type T under the given folders; an empty folder name means all content.
    /// </summary>
    public static IEnumerable<T> GetFolderContent<T>(string[] folders) where T : class
    {
        return folders.SelectMany(folder => StandIn.Assets.Under<T>(folder));
    }

    public static Handle<T> LoadAssetAsync<T>(string key) where T : class
    {
        return new Handle<T>(StandIn.Assets.Get<T>(key));
    }

    /// <summary>
    /// A finished load: Completed calls each handler as it is added, Result null if the key is missing.
    /// </summary>
    public class Handle<T>
    {
        public T Result { get; }

        public Handle(T result)
        {
            Result = result;
        }

        public event Action<Handle<T>> Completed
        {
            add { value(this); }
            remove { }
        }
    }
}
