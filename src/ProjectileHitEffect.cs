using UnityEngine;

public class ProjectileHitEffect : MonoBehaviour
{
    [SerializeField]
    protected GameObject hitEffect;

    [SerializeField]
    private bool RicochetSfx = false;

    protected GameObject _effect = null;

    //The default hit response on the destroy particle object.
	public virtual void OnDestroyParticle(Projectile.HitInfo hit)
    {
        CreateEffect(hit);
    }

    protected virtual void CreateEffect(Projectile.HitInfo hit)
    {
        var clone = hitEffect != null ? Instantiate(hitEffect, hit.point, Quaternion.identity) : null;

        // Without a hitEffect there is no clone; then neither effect nor ricochet sound plays.
        if (clone != null)
        {
            clone.transform.position = hit.point;
            clone.transform.up = hit.normal;

            _effect = clone;
            // The clone takes hitEffect's own name.
            _effect.name = hitEffect.name;

            // Play a ricochet sound
            if (RicochetSfx)
                The.UISounds.projectileRicochet.Play3D();
        }
    }

	public virtual void PlayHitEffect(Projectile.HitInfo hit)
    {
        CreateEffect(hit);
    }

    /// <summary>
    /// Returning true lets projectiles pass hits without stopping or leaving bullet holes.
    /// </summary>
    public virtual bool CanHitMultiple()
    {
        return false;
    }
}
