/*
 * Character mesh and material data tagged with one actor type.
 */
using UnityEngine;

[CreateAssetMenu]
public class ActorCharacterData : CharacterData
{
    public Actors type;
}
