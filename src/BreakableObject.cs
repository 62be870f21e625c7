using UnityEngine;

public class BreakableObject : MonoBehaviour, IHittable {
	public GameObject effectOnBreak;

	public float effectLifetime;

	[Tooltip("Reference transform for wrecked vehicles. Use ONLY when you want to replace a skin temporarily \n(eg - wreck a car instead of replacing the original object the car is on")]
	public Transform referenceObject;

	/// <summary>
	/// A hit breaks the object: its effect plays and the object is gone.
	/// </summary>
	public virtual void OnHit(Projectile.HitData data) {
		CreateEffect();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The break effect, left where the object stood for effectLifetime seconds; none without one.
	/// </summary>
	protected virtual GameObject CreateEffect() {
		if (effectOnBreak) {
			GameObject effect = Instantiate(effectOnBreak, transform.position, transform.rotation);
			Destroy(effect, effectLifetime);
			return effect;
		}
		return null;
	}

	/// <summary>
	/// Virtual, defaulting to false; subclasses override it per object type.
	/// </summary>
	public virtual bool DestroysProjectile() {
		return false;
	}

	/// <summary>
	/// Returns null and is not virtual, so subclasses cannot override it.
	/// </summary>
	public Transform GetTarget() {
		return null;
	}

	public virtual bool IgnoreMultiHitCheck() {
		return false;
	}
}
