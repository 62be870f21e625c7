/*
 * Animates a freeze level from its current value up to 0.99 in three timed stages and feeds it to
 * the renderer's material each frame. A hit enables the collider and the deadly physics objects,
 * which stay inactive until then.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class IceCube : BreakableObject
{
    [SerializeField] private int particleLifeTime = 3;
    [SerializeField] private List<DeadlyPhysics> killingObjects;
    [SerializeField] private List<GameObject> extraEffects;

    /// <summary>
    /// How far the cube has frozen over, 0 to 0.99; the renderer shows it and Explosive raises it.
    /// </summary>
    [System.Serializable]
    public class Filling
    {
        [Range(0f, 1f)] public float value;
    }

    public Filling filling = new Filling();

    private Collider _collider;
    private MaterialPropertyBlock _block;
    private MeshRenderer _renderer;
    private Sequence _seq;

    private void Awake()
    {
        // These are kept inactive so the cube harms nothing before it is hit.
        killingObjects?.ForEach(d => d.gameObject.SetActive(false));

        _collider = GetComponent<Collider>();
        _block = new MaterialPropertyBlock();
        _renderer = GetComponentInChildren<MeshRenderer>();

        // The three stages follow one another: 0.33 after 3 seconds, 0.66 after 4 more and 0.99
        // after 5 more.
        _seq = DOTween.Sequence()
            .Append(DOTween.To(() => filling.value, value => filling.value = value, 0.33f, 3f))
            .Append(DOTween.To(() => filling.value, value => filling.value = value, 0.66f, 4f))
            .Append(DOTween.To(() => filling.value, value => filling.value = value, 0.99f, 5f));
    }

    private void LateUpdate()
    {
        // The property block sets the shader value for this renderer alone without creating a copy
        // of its material.
        _block.SetFloat("_Filling", filling.value);
        _renderer.SetPropertyBlock(_block);
    }

    private void OnDestroy()
    {
        // This stops the sequence from writing into the filling after the cube is gone.
        _seq?.Kill();
    }

    public override void OnHit(Projectile.HitData data)
    {
        _collider.enabled = true;
        killingObjects?.ForEach(d => d.gameObject.SetActive(true));
    }

    public override bool DestroysProjectile()
    {
        return false;
    }

    /// <summary>
    /// Returning true exempts the cube from the multi-hit check.
    /// </summary>
    public override bool IgnoreMultiHitCheck()
    {
        return true;
    }
}
