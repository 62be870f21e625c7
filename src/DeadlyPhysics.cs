using UnityEngine;

/// <summary>
/// Unity only sends OnCollisionEnter when a Rigidbody is involved; this attribute keeps one here.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class DeadlyPhysics : MonoBehaviour, IExplodable
{
    public struct Data
    {
        public Vector3 hitForce;
        public Vector3 hitPosition;
    }
    
    private Rigidbody _rb;
    private float _killTime;
    
    private bool _active;

    private void Awake()
    {
    }

    private void OnCollisionEnter(Collision other)
    {
    }

    private void Update()
    {
    }

    public void OnExplosion(Explosive.ExplosionData data)
    {
    }

    public void TurnOn()
    {
    }
}
