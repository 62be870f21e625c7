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
	}

	private void Start()
	{
	}

	private void GiveReward()
	{
	}

	public void OnExplosion(Explosive.ExplosionData data)
	{
	}

	public void Break()
	{
	}

	public Transform GetReference()
	{
		return null;
	}

	public Sprite GetTrackIcon()
	{
		return null;
	}
}
