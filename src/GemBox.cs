using UnityEngine;

public class GemBox : BreakableObject, IExplodable, ITrackable
{
	[SerializeField]
	private GameObject finalEffect;

	[SerializeField]
	private Sprite trackIcon;

	private bool _rewarded;

	/// <summary>
	/// Overrides BreakableObject.OnHit; the base handling runs only if this calls base.OnHit.
	/// </summary>
	public override void OnHit(Projectile.HitData data)
	{
		Break();
	}

	/// <summary>
	/// The box shows on the off-screen indicators until it breaks.
	/// </summary>
	private void Start()
	{
		GameEvents.onTrackableCreated(this);
	}

	/// <summary>
	/// The config's gems go to the balance at once; their pieces fly from where the box broke, then the counter shows it.
	/// </summary>
	private void GiveReward()
	{
		_rewarded = true;
		Var.save.AddGems(The.Resources.remoteConfig.drone_gems_box_reward);
		FlyingCurrency.Spawn(UICurrencies.Types.Gems, The.Resources.remoteConfig.drone_gems_box_reward_visual, Camera.main.WorldToScreenPoint(transform.position),
			null, _ => The.Currency.GetCurrency(UICurrencies.Types.Gems).UpdateCurrency());
	}

	public void OnExplosion(Explosive.ExplosionData data)
	{
		Break();
	}

	/// <summary>
	/// A shot or a blast breaks the box once: the reward, the final effect, and the box is gone.
	/// </summary>
	public void Break()
	{
		if (_rewarded)
			return;
		GiveReward();
		if (finalEffect)
			Destroy(Instantiate(finalEffect, transform.position, Quaternion.identity), effectLifetime);
		GameEvents.onTrackableDestroyed(this);
		gameObject.SetActive(false);
	}

	public Transform GetReference()
	{
		return transform;
	}

	public Sprite GetTrackIcon()
	{
		return trackIcon;
	}
}
