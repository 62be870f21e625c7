using UnityEngine;

/// <summary>
/// A crosshair's readout of the rounds left in the held gun. It takes each gun that
/// GameEvents.onWeaponUpdated hands on and refreshes every frame while it holds one.
/// </summary>
public abstract class UIBulletTracker : MonoBehaviour
{
	protected Gun weapon;

	private void OnEnable()
	{
		GameEvents.onWeaponUpdated += OnWeaponUpdated;
		// The player may have announced its gun before this readout was shown.
		if (Player.current != null && Player.current.CurrentGun != null)
			OnWeaponUpdated(Player.current.CurrentGun);
	}

	private void OnDisable()
	{
		GameEvents.onWeaponUpdated -= OnWeaponUpdated;
	}

	private void OnWeaponUpdated(Gun gun)
	{
		weapon = gun;
		Initialize();
	}

	private void Update()
	{
		if (weapon != null)
			UpdateBullets();
	}

	/// <summary>
	/// A new gun starts the readout from its current rounds.
	/// </summary>
	protected virtual void Initialize()
	{
		UpdateBullets();
	}

	protected abstract void UpdateBullets();
}
