using UnityEngine;

public class EnterHeli : BaseBehaviour {
	#region Editor
	public Helicopter helicopter;

	public bool pilot;

	public Vehicle.Seats selectedSeat;

	protected Vehicle.SeatData _seat;
	#endregion

	#region Behaviour
	/// <summary>
	/// Walks to the door of the pilot's seat (or of the selected one).
	/// </summary>
	public override void StartNext(Actor actor) {
		_seat = helicopter.FindSeat(pilot ? Vehicle.Seats.Driver : selectedSeat);
		actor.MoveTo(_seat.door.position);
	}

	public override void GameUpdate(Actor actor, float deltaTime) { }
	#endregion

	#region Enter
	public override void OnPathFinished(Actor actor) {
		actor.EnterVehicle(helicopter, _seat);
	}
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
