/*
 * Asset listing accessories for one character bone, each with a name, layer, object and protective
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class AccessoriesData : ScriptableObject
{
    public Character.Accessories bone;
    public List<Data> accessories;

    [System.Serializable]
    public struct Data
    {
        public string name;
        public int layer;
        public Accessory obj;
        public bool protective;

        /// <summary>
        /// Lowercased key: "Night Vision" gives "night_vision".
        /// </summary>
        public string GetName() {
            return name.ToLower().Replace(" ", "_");
        }
    }
}
