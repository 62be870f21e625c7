using UnityEngine;

/// <summary>
/// Overrides only Play and Finish; per-frame updates use the inherited Interruption.Update.
/// </summary>
public class BlockerInterruption : Interruption
{
	public BlockerInterruption(Actor actor, float waitTime, string anim)
	{
	}

	public override void Play(Actor actor)
	{
	}

	public override void Finish(Actor actor)
	{
	}

	private Actor _actor;
}
