using UnityEngine;

public class EnterHeli : BaseBehaviour {
	#region Editor
	public Helicopter helicopter;

	public bool pilot;

	public Vehicle.Seats selectedSeat;

	protected Vehicle.SeatData _seat;
	#endregion

	#region Behaviour
	public override void StartNext(Actor actor) { }

	public override void GameUpdate(Actor actor, float deltaTime) { }
	#endregion

	#region Enter
	public override void OnPathFinished(Actor actor) { }
	#endregion

	#region Behaviour
	/// <summary>
	/// Always returns true, so this behaviour counts as completed whenever it is asked.
	/// </summary>
	public override bool IsCompleted() {
		return true;
	}
	#endregion
}
