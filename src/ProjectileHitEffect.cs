using UnityEngine;

using GalleZo.Services;

using Mkey;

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
        var clone = PoolManager.Instance.effectHittablesPool.Create(hit.point, hit.normal);

        // The pool can return null; then neither effect nor ricochet sound plays.
        if (clone != null)
        {
            clone.transform.position = hit.point;
            clone.transform.up = hit.normal;

            _effect = clone;
            // hitEffect must be assigned, since its name is copied onto the pooled object.
            _effect.name = hitEffect.name;

            // Play a ricochet sound
            if (RicochetSfx)
                Sound_Manager.Instance.RicochetSoundPlayer(Sound_Manager.Instance.Ricochet_SFX);
        }
    }

	public virtual void PlayHitEffect(Projectile.HitInfo hit)
    {
    }

    /// <summary>
    /// Returning true lets projectiles pass hits without stopping or leaving bullet holes.
    /// </summary>
    public virtual bool CanHitMultiple()
    {
        return false;
    }
}
