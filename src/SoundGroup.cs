/*
 * Asset holding a list of sound effects; Play and Play3D start each effect in the list, while
 * AnimationSound picks just one at random.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu( fileName = "SoundGroup", menuName = "TorviZo/Sound/SoundGroup" )]
public class SoundGroup : ScriptableObject
{
    public List<SoundEffect> soundEffects;
    [Range( 0f, 1f )]
    public float volume = .5f;

    public void Play()
    {
        foreach( var effect in soundEffects )
            effect.Play();
    }

    public void Play3D( Vector3 position )
    {
        foreach( var effect in soundEffects )
            effect.Play3D();
    }
}
