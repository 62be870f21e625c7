using UnityEngine;

/// <summary>
/// Overrides only Play and Finish; per-frame updates use the inherited Interruption.Update.
/// </summary>
public class BlockerInterruption : Interruption
{
	/// <summary>
	/// Holds the actor where it stands for waitTime seconds, playing anim.
	/// </summary>
	public BlockerInterruption(Actor actor, float waitTime, string anim)
	{
		_actor = actor;
		_time = waitTime;
		trigger = anim;
	}

	public override void Play(Actor actor)
	{
		actor.Stop();
		base.Play(actor);
	}

	public override void Finish(Actor actor)
	{
		base.Finish(actor);
		actor.SetAnimation(Character.AnimationType.Stand);
	}

	private Actor _actor;
}
