/*
 * Base for objects that react to projectiles and blasts by spawning a hit effect at the hit point;
 * subclasses override the hit and explosion handlers.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class HittableObject : MonoBehaviour, IHittable, IExplodable
{
    [SerializeField] protected bool destroysProjectile;
    [SerializeField] private GameObject hitEffect;
    

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; layer 30 is one of the
    /// layers Explosive's blasts reach.
    /// </summary>
    public void Reset()
    {
        gameObject.layer = 30;
    }

    public virtual void OnHit(Projectile.HitData data)
    {
        if (hitEffect)
            Instantiate(hitEffect, data.hitPoint, Quaternion.identity);
    }

    /// <summary>
    /// An explosion counts as a hit at its position.
    /// </summary>
    public virtual void OnExplosion(Explosive.ExplosionData data)
    {
        OnHit(new Projectile.HitData { hitPoint = data.position });
    }

    public bool DestroysProjectile()
    {
        return destroysProjectile;
    }

    public Transform GetTarget()
    {
        return null;
    }

    public bool IgnoreMultiHitCheck()
    {
        return false;
    }
}
