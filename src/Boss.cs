/// <summary>
/// Enemy whose SetHealth also sets onDeadAction to DeactivateGO; every other override only calls
/// the base.
/// </summary>
public class Boss : Enemy
{
	protected override void Awake()
	{
		base.Awake();
	}

	protected override void SetDefaultHealth()
	{
		base.SetDefaultHealth();
	}

	protected override void PlayDeadSound(Actor.DeathCause cause = Actor.DeathCause.Body)
	{
		base.PlayDeadSound(cause);
	}

	public override void SetHealth(Health health)
	{
		base.SetHealth(health);
		this.onDeadAction = Actor.PostMortemAction.DeactivateGO;
	}
}
