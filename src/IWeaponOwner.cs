using UnityEngine;

public interface IWeaponOwner
{
	void Shoot();

	void Shoot(Hit hit, Vector3 missRange);

	void AimAt(Transform target);

	void UpdateAim(Transform target);

	bool DestroysProjectile();

	/// <summary>
	/// -2 for the player, -1 for an enemy.
	/// </summary>
	int GetUniqueID();
}
