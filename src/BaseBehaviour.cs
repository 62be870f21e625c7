using UnityEngine;

/// <summary>
/// One step of an actor's AI. The base one, which every Actor carries, keeps the actor standing
/// where it is and is never completed; Patrol, EnterHeli, ... override the steps.
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
	public virtual void StartNext(Actor actor)
	{
		actor.Stop();
	}

	public virtual void GameUpdate(Actor actor, float deltaTime)
	{
	}

	public virtual void OnPathFinished(Actor actor)
	{
		actor.Stop();
	}

	public virtual bool IsCompleted()
	{
		return false;
	}

	/// <summary>
	/// Draws this step from the previous step's position and returns where the step ends; standing
	/// ends where it started.
	/// </summary>
	public virtual Vector3 DrawGizmos(Vector3 lastPosition, Color defaultColor)
	{
		return lastPosition;
	}
}
