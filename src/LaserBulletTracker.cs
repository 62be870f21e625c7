using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public class LaserBulletTracker : UIBulletTracker
{
	[SerializeField]
	private Text text;

	[SerializeField]
	private Image fill;

	private float floatedValue;

	protected override void UpdateBullets()
	{
		// BulletsLeft divided by BulletsCount minus 1, clamped to 0..1. For example, 5 of 11 gives
		// 0.5.
		this.UpdateValue(Mathf.Clamp01((float)weapon.BulletsLeft / ((float)weapon.BulletsCount - 1f)));
	}

	protected override void Initialize()
	{
		base.Initialize();
		this.UpdateValue(1f);
	}

	private void UpdateValue(float value)
	{
		if (this.floatedValue != value)
		{
			this.floatedValue = value;
		}
	}
}
