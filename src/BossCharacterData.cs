/*
 * Character mesh and material data tagged with one boss type.
 */
using UnityEngine;

[CreateAssetMenu]
public class BossCharacterData : CharacterData
{
    public Bosses type;
}
