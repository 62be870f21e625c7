public class ActorDesigner : CharacterDesigner {
	public bool predefined;

	public ActorDesign design;

	public BossDesign designB;

	private bool ValidatePredefined(bool value) { return true; }

	/// <summary>
	/// IsBoss and both Can-Show checks always return false here.
	/// </summary>
	protected bool IsBoss() { return false; }

	protected bool CanShowBossDesign() { return false; }

	protected bool CanShowActorDesign() { return false; }
}
