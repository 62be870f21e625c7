using System.Collections.Generic;
using UnityEngine;

public class Patrol : BaseBehaviour {
	#region Editor
	[SerializeField] private Color debugColor;

	[SerializeField] private List<BaseBehaviour> route;
	#endregion

	#region In-game
	/// <summary>
	/// Position in route; it starts at zero on a new instance.
	/// </summary>
	private int _index;
	#endregion

	#region Behaviour
	/// <summary>
	/// Walks to the route's step at the index.
	/// </summary>
	public override void StartNext(Actor actor) {
		actor.MoveTo(route[_index].transform.position);
	}

	public override void GameUpdate(Actor actor, float deltaTime) { }
	#endregion

	private void CheckNext(Actor actor) { }

	/// <summary>
	/// Accepts any list, including null or empty, since it always returns true.
	/// </summary>
	private bool ValidateRoute(List<BaseBehaviour> r) {
		return true;
	}

	/// <summary>
	/// On to the next step; after the last, the route starts over.
	/// </summary>
	public override void OnPathFinished(Actor actor) {
		_index = (_index + 1) % route.Count;
		StartNext(actor);
	}

	#region Debug
	public override Vector3 DrawGizmos(Vector3 lastPosition, Color defaultColor) {
		return Vector3.zero;
	}
	#endregion
}
