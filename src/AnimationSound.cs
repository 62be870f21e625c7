/*
 * Gives animation events ways to play a sound effect, flat or in 3D, either directly or picked at
 * random from a group, with some calls gated on the kind of Actor found among the parents at
 * Start.
 */
using System.Linq;
using UnityEngine;

public class AnimationSound : MonoBehaviour 
{
	Actor _actor;

	void Start ()
	{
		_actor = GetComponentInParent<Actor>();
	}

	public void PlaySoundEffect( SoundEffect effect )
	{
		effect.Play();
	}

	public void PlaySoundEffect3D( SoundEffect effect )
	{
		effect.Play3D();
	}

	public void PlaySoundGroup( SoundGroup soundGroup )
	{
		if( soundGroup.soundEffects.Count <= 0 ) return;
		// The integer Random.Range excludes its upper bound, so with 3 effects the index is 0, 1
		// or 2.
		var effect = soundGroup.soundEffects[Random.Range( 0, soundGroup.soundEffects.Count )];

		effect.Play();
	}

	public void PlaySoundGroup3D( SoundGroup soundGroup )
	{
		if( soundGroup.soundEffects.Count <= 0 ) return;
		var effect = soundGroup.soundEffects[Random.Range( 0, soundGroup.soundEffects.Count )];

		effect.Play3D();
	}

	//Play Sound only if is from enemy
	public void PlaySoundEffectForEnemy( SoundEffect effect )
	{
		effect.Play3D();
	}

	public void PlaySoundEffectForBoss(SoundEffect effect )
	{
		// Before Start, or with no Actor parent, _actor is null and the is test fails, so nothing
		// plays.
		if( !(_actor is Boss) ) return;
		effect.Play3D();
	}
	
	public void PlaySoundEffectForCivilian(SoundEffect effect )
	{
		// Civilians are the plain actors, not enemies.
		if( _actor is Enemy ) return;

		effect.Play3D();
	}
}
