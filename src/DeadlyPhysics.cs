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

    /// <summary>
    /// How long, in seconds, a piece stays deadly once turned on.
    /// </summary>
    [SerializeField] private float killDuration = 2f;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// While deadly, whatever physics-killable it strikes takes the blow's force at the point.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (!_active)
            return;

        IPhysicsKillable killable = other.gameObject.GetComponentInParent<IPhysicsKillable>();
        if (killable != null)
            killable.OnPhysicsHit(new Data { hitForce = other.relativeVelocity * _rb.mass, hitPosition = other.transform.position });
    }

    private void Update()
    {
        if (_active && Time.time >= _killTime)
            _active = false;
    }

    /// <summary>
    /// A blast turns the piece on and throws it away from the blast point.
    /// </summary>
    public void OnExplosion(Explosive.ExplosionData data)
    {
        TurnOn();
        Vector3 away = (transform.position - data.position).normalized;
        _rb.AddForce(away * data.source.force + Vector3.up * data.source.upForce, data.source.mode);
    }

    public void TurnOn()
    {
        _active = true;
        _killTime = Time.time + killDuration;
        _rb.isKinematic = false;
    }
}
