using Cinemachine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(IHittable))]
[SelectionBase]
public class Explosive : MonoBehaviour, IHittable, IExplodable
{
    public static int hittable_layers;

    public float force = 500;
    public float radius = 8;
    public float upForce = 0;
    public ForceMode mode;
    [SerializeField] private GameObject alive;
    [SerializeField] private GameObject destroyed;
    [SerializeField] private GameObject effect;
    [SerializeField] private Transform hitTarget;
    [SerializeField] private SoundEffect explosionSound;
    [SerializeField] private SoundEffect preExplosionSound;
    [SerializeField] private float destroyEffectAfter = 3;

    private List<IExplodable> _hits;
    
    public struct ExplosionData
    {
        public Vector3 position;
        public Explosive source;
    }

    private bool _active;


    private void Awake()
    {
        _hits = new List<IExplodable>();

        // The layers a blast reaches: Ground, Hittable, Enemy, Boss, Destructible and the hittable
        // objects' layer 30. The player is not among them: a blast's hit carries no source.
        hittable_layers = (1 << 20) | (1 << 21) | (1 << 24) | (1 << 25) | (1 << 27) | (1 << 30);
    }

    private void FindHittableObject(GameObject go, out HittableObject ho)
    {
        ho = go.GetComponent<HittableObject>();
        if (ho == null)
        {
            ho = go.GetComponentInChildren<HittableObject>();
        }
    }

    public void OnHit(Projectile.HitData data)
    {
        Explode(data.hitPoint);
    }

    public void Explode()
    {
        Explode(transform.position);
    }
    
    private void Explode(Vector3 position)
    {
        if(_active)
            return;
        _active = true;

        // The wreck replaces the whole object and the blast effect goes after destroyEffectAfter.
        if (alive) alive.SetActive(false);
        if (destroyed) destroyed.SetActive(true);
        if (effect) Destroy(Instantiate(effect, position, Quaternion.identity), destroyEffectAfter);
        if (explosionSound) explosionSound.Play3D();
        GameEvents.onExplosion(position);
        
        foreach(GameObject col in Object.FindObjectsOfType<GameObject>())
        {
            // Only what lies within radius of the blast is struck.
            if (((1 << col.layer) & hittable_layers) > 0 && Vector3.Distance(col.transform.position, position) <= radius)
            {
                FindHittableObject(col, out HittableObject hittableObject);
                if(hittableObject != null)
                    hittableObject.OnExplosion(new ExplosionData{position = position, source = this});
                else if (col.GetComponent<IExplodable>() is IExplodable explodable)
                    explodable.OnExplosion(new ExplosionData{position = position, source = this});
                else
                {
                    IHittable hittable = col.GetComponent<IHittable>();
                    if (hittable == null)
                        hittable = col.GetComponentInChildren<IHittable>();
                    if (hittable != null)
                        hittable.OnHit(new Projectile.HitData { hitPoint = position });
                    else
                        continue;
                }

                if (col.GetComponent<IceCube>() is IceCube iceCube)
                {
                    if (iceCube.filling.value >= 0.1f)
                    {
                        iceCube.filling.value = 0.99f;
                    }
                }
            }
        }
    }

    public bool DestroysProjectile()
    {
        return false;
    }


    /// <summary>
    /// A blast that reaches this explosive sets it off where it stands, so the chain spreads.
    /// </summary>
    public void OnExplosion(ExplosionData data)
    {
        Explode();
    }

    public void OnDrawGizmosSelected()
    {
#if UNITY_EDITOR
        UnityEditor.Handles.color = Color.red;
        UnityEditor.Handles.DrawWireDisc(transform.position, Vector3.up, radius);
#endif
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
