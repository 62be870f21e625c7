public class ActorDesigner : CharacterDesigner {
	public bool predefined;

	public ActorDesign design;

	public BossDesign designB;

	// A predefined look needs its type: on a boss spot a boss other than Invalid, elsewhere an actor other than Random.
	private bool ValidatePredefined(bool value) { return !value || (GetComponent<BossSpot>() != null ? designB.type != Bosses.Invalid : design.type != Actors.Random); }

	/// <summary>
	/// IsBoss and both Can-Show checks always return false here.
	/// </summary>
	protected bool IsBoss() { return false; }

	protected bool CanShowBossDesign() { return false; }

	protected bool CanShowActorDesign() { return false; }
}
