/*
 * A CharacterData asset that also stores an Outfits value.
 */
using UnityEngine;

[CreateAssetMenu]
public class OutfitCharacterData : CharacterData {

    public Outfits type;

}
