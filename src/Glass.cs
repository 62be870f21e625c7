using UnityEngine;

public class Glass : BreakableObject
{
	/// <summary>
	/// Overrides of BreakableObject members; these results replace the base ones for glass.
	/// </summary>
	/// <summary>
	/// The pane's own break effect, else the game's glass shatter, left where the pane stood for
	/// effectLifetime seconds.
	/// </summary>
	protected override GameObject CreateEffect()
	{
		GameObject shatter = Instantiate(effectOnBreak ? effectOnBreak : The.Resources.glassShatter, transform.position, transform.rotation);
		Destroy(shatter, effectLifetime);
		return shatter;
	}

	/// <summary>
	/// A shot breaks the pane; the bullet flies on.
	/// </summary>
	public override void OnHit(Projectile.HitData data)
	{
		CreateEffect();
		The.UISounds.projectileGlassBreak.Play3D();
		gameObject.SetActive(false);
	}

	public void AddComponents()
	{
	}


	public override bool IgnoreMultiHitCheck()
	{
		return default(bool);
	}
}
