using UnityEngine;

public class Interruption
{
	public virtual void Play(Actor actor)
	{
	}

	public virtual void Update(float delta, Actor actor)
	{
	}

	public virtual void Finish(Actor actor)
	{
	}

	public bool done;

	public string trigger;

	/// <summary>
	/// Protected so subclasses can read it, while _progress stays private here.
	/// </summary>
	protected float _time;

	private float _progress;
}
