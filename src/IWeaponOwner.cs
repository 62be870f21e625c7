using UnityEngine;

public interface IWeaponOwner
{
	void Shoot();

	void Shoot(Hit hit, Vector3 missRange);

	void AimAt(Transform target);

	void UpdateAim(Transform target);
}
