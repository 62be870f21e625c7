using Lordera;
using UnityEngine;

/// <summary>
/// One sound: a clip picked at random from clips, with its volume and a pitch range, played on a
/// free source of the AudioManager (from its 2D or its 3D pool).
/// </summary>
[CreateAssetMenu( fileName = "SoundEffect", menuName = "TorviZo/Sound/SoundEffect" )]
public class SoundEffect : ScriptableObject
{
    public AudioClip[] clips;
    [Range( 0f, 1f )]
    public float volume = 1f;
    public Vector2 pitch = Vector2.one;
    /// <summary>
    /// How many sources may play this effect at once; past it the oldest one is taken over.
    /// </summary>
    public int concurrentLimit = 3;

    public void Play()
    {
        Play( AudioManager.Instance.GetFreeAudioSource( this ) );
    }

    public void Play3D()
    {
        Play( AudioManager.Instance.GetFreeAudioSource3D( this ) );
    }

    private void Play( AudioSource source )
    {
        source.clip = clips[Random.Range( 0, clips.Length )];
        source.volume = volume * AudioManager.Instance.GetSoundVolume();
        // With sound switched off nothing plays.
        if( source.volume <= 0f ) return;
        source.pitch = Random.Range( pitch.x, pitch.y );
        source.Play();
    }
}
