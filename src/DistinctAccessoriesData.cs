/*
 * Asset listing standalone accessories, each tied to a bone with its object, icon, objective text
 * and individual and tracking flags.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu]
public class DistinctAccessoriesData : ScriptableObject
{
    public List<Data> accessories;

    [System.Serializable]
    public struct Data
    {
        public string name;
        [TextArea]
        public string objective;
        public Character.Accessories bone;
        public Accessory obj;
        public Sprite icon;
        public bool individual;
        public bool tracking;

        /// <summary>
        /// Lowercased key: "Gas Mask" gives "gas_mask".
        /// </summary>
        public string GetName() {
            return name.ToLower().Replace(" ", "_");
        }
    }
}
