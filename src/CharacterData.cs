/*
 * Holds a character's meshes and materials, indexed by part enum value.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterData : ScriptableObject
{
    public List<Mesh> meshes;
    public bool separate;
    public Material material;
    public List<Material> materials;

    public Mesh GetPart(Character.Parts part) {
        return meshes[(int)part];
    }

    public Material GetMaterial(Character.Parts part) {
        // Falls back to the shared material unless every mesh has a matching per-part material.
        if (materials == null || materials.Count != meshes.Count) {
            return material;
        }
        return materials[(int)part];
    }
}
