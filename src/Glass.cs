using UnityEngine;

public class Glass : BreakableObject
{
	/// <summary>
	/// Overrides of BreakableObject members; these results replace the base ones for glass.
	/// </summary>
	protected override GameObject CreateEffect()
	{
		return null;
	}

	public override void OnHit(Projectile.HitData data)
	{
	}

	public void AddComponents()
	{
	}


	public override bool IgnoreMultiHitCheck()
	{
		return default(bool);
	}
}
