using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public class LaserBulletTracker : UIBulletTracker
{
	[SerializeField]
	private Text text;

	[SerializeField]
	private Image fill;

	private float _fillValue;

	protected override void UpdateBullets()
	{
		// Rounds left divided by the magazine size minus 1, clamped to 0..1. For example, 5 of 11
		// gives 0.5.
		this.UpdateValue(Mathf.Clamp01(weapon.GetBullets() / (weapon.GetBulletsFromAttachment() - 1f)));
	}

	protected override void Initialize()
	{
		base.Initialize();
		this.UpdateValue(1f);
	}

	private void UpdateValue(float value)
	{
		if (this._fillValue != value)
		{
			this._fillValue = value;
			this.fill.fillAmount = value;
			this.text.text = weapon.GetBullets().ToString();
		}
	}
}
