using UnityEngine;

public class HomingProjectile : Projectile
{
    public enum HomingType { Point, Target }

    public HomingType homingType = HomingType.Point;

    public float lerpMultiplier = 1;

    private Camera _cam;
    private Vector3 rayOrigin;

    public float destroyTimer;

    /// <summary>
    /// Without a target, how far along the camera's forward the point it homes on lies.
    /// </summary>
    public float homingGaugeDist = 100f;
    
    private ILockable _target;
    private float _timer;
    private Transform t;

    private void Start()
    {
        _cam = Camera.main;

        t = transform;
        // Where the camera stood at the shot: without a target the shot homes on the line of sight from there.
        rayOrigin = _cam.transform.position;
    }

    private void SelfDestruct()
    {
        Destroy(gameObject);
    }

    public void SetDestination(ILockable enemy)
    {
        _target = enemy;
    }

    private void OnEnable()
    {
        The.Controls.AddProjectile(this);
    }

    private void OnDisable()
    {
        The.Controls.RemoveProjectile(this);
    }

    private void OnDestroy()
    {
    }

    private void OverrideVelocityRotation(Vector3 direction)
    {
        // LookRotation needs a non-zero vector, so fall back to world forward.
        if (direction == Vector3.zero)
            direction = Vector3.forward;

        // Turns at most 5 degrees per physics step, which is 250 degrees per second at Unity's
        // default 0.02 s fixed step.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), 5f);
        // The flight follows the turn at the same speed.
        _rb.velocity = transform.forward * _rb.velocity.magnitude;
    }
    
    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // Destroy is deferred to the end of the frame, so this step still finishes steering.
        if ((_timer += Time.fixedDeltaTime) >= destroyTimer)
            SelfDestruct();

        // While a MonoBehaviour target is inactive, steering stops and the current heading is
        // kept.
        if(_target is MonoBehaviour to)
            if (!to.gameObject.activeInHierarchy)
                return;
        
        // Without a MonoBehaviour target, it aims homingGaugeDist along the camera's forward from
        // rayOrigin.
        Vector3 targetPosition = _target is MonoBehaviour mb ? mb.transform.position : rayOrigin + _cam.transform.forward * homingGaugeDist;

        Vector3 direction = targetPosition - transform.position;
        
        OverrideVelocityRotation(direction);
    }
}
