using UnityEngine;

public class Interruption
{
	/// <summary>
	/// Starts the interruption over, with its animation trigger if it has one.
	/// </summary>
	public virtual void Play(Actor actor)
	{
		_progress = 0f;
		done = false;
		if (!string.IsNullOrEmpty(trigger))
		{
			actor.SetTrigger(trigger);
		}
	}

	/// <summary>
	/// Done once it has run for _time seconds.
	/// </summary>
	public virtual void Update(float delta, Actor actor)
	{
		_progress += delta;
		done = _progress >= _time;
	}

	public virtual void Finish(Actor actor)
	{
		done = true;
	}

	public bool done;

	public string trigger;

	/// <summary>
	/// Protected so subclasses can read it, while _progress stays private here.
	/// </summary>
	protected float _time;

	private float _progress;
}
