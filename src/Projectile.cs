using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// A bullet moved by its Rigidbody that scans ahead each physics step. Until MoveTowards runs,
/// _canHit is false and no scan happens.
/// </summary>
public class Projectile : MonoBehaviour
{
    public struct HitData
    {
        public Rigidbody rb;
        public Vector3 direction;
        public Vector3 hitPoint;
        public int damage;
        public IWeaponOwner source;

        public float extraForce;
    }

    public struct HitInfo
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 point;
        public Vector3 normal;
    }

    public enum CastType { Raycast, CapsuleCast };

    public static int hittable_layers;
    public static int capsuleCast_layers;
    public static int capsuleRaycast_layers;

    protected Rigidbody _rb;

    private Vector3 _start;
    private Collider _collider;
    private Transform _transform;
    private TrailRenderer _trail;
    private bool _canHit;

    public SoundEffect vehicleHitSfx;

    public CastType castType;
    [SerializeField] private float capsuleRadius;

    private List<IHittable> _hittables = null;

    private float _projectileSpeed;
    public float speed = 250f;
    public bool bulletDrop = false;
    public float extraForce = 1f;
    public float dropStart = 1f;
    public float dropSpeed = 0.1f;

    // <- Info about the owner of the projectile
    private IWeaponOwner _owner;

    private int _damage;

    //<-- This is the particle object to spawn when the projectile hits a surface.
    private ProjectileHitEffect _hitControl;

    // <- Refers to the gun which was used to shoot this projectile
    protected Gun _sourceGun;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody>();
        _collider = GetComponent<Collider>();
        _transform = transform;
        _trail = GetComponentInChildren<TrailRenderer>();
        _hitControl = GetComponent<ProjectileHitEffect>();

        // These static masks are rewritten by every Awake with the same values. hittable_layers is
        // 2^20 + 2^22 + 2^24 + 2^25 = 55574528.
        hittable_layers = (1 << 20) |   // Ground
                          (1 << 22) |   // Player
                          (1 << 24) |   // Enemy
                          (1 << 25);    // Boss

        capsuleCast_layers = (1 << 0) |      // Default
                             (1 << 10) |     // Obstacle
                             (1 << 20) |     // Ground                          
                             (1 << 21) |     // Hittable
                             (1 << 22) |     // Player
                             (1 << 24) |     // Enemy
                             (1 << 25) |     // Boss
                             (1 << 26) |     // Magnet
                             (1 << 27);      // Destructible

        // Same bits as capsuleCast_layers; both cast types in ScanForHit use this mask.
        capsuleRaycast_layers = (1 << 0) |      // Default
                                (1 << 10) |     // Obstacle
                                (1 << 20) |     // Ground                            
                                (1 << 21) |     // Hittable
                                (1 << 22) |     // Player
                                (1 << 24) |     // Enemy
                                (1 << 25) |     // Boss
                                (1 << 26) |     // Magnet
                                (1 << 27);      // Destructible
    }

    public void SetOwner(IWeaponOwner owner)
    {
        _owner = owner;
    }

    public bool IsPlayerProjectile()
    {
        // True only when the owner is a Player instance; a null owner gives false.
        if ((_owner as Player) != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public IWeaponOwner GetOwner()
    {
        return _owner;
    }

    public void SetDamage(int damage = 100)
    {
        _damage = damage;
    }

    //An object class that stores object information
    public void AddToHittables(IHittable hittable)
    {
        // Created on first add; until the list exists, ScanForHit calls OnHit on no hittable.
        if (_hittables == null)
            _hittables = new List<IHittable>();

        _hittables.Add(hittable);
    }

    //After the player has release the trigger, move the bullet towards the direction
    //given by the Player class.
    public void MoveTowards(Gun sourceGun, Vector3 direction, bool canHit = true)
    {
        _sourceGun = sourceGun;

        _canHit = canHit;

        float trailTime = 0.075f;
        _projectileSpeed = speed;

        if (castType == CastType.CapsuleCast)
        {
            // Capsule-cast projectiles fly at a third of speed, e.g. 250 becomes about 83.3, with
            // a shorter trail.
            _projectileSpeed /= 3f;
            trailTime = 0.05f;
        }

        _trail.time = trailTime;

        // Bullet drop distance is measured from here.
        _start = _transform.position;
        _rb.velocity = direction * _projectileSpeed;
    }

    //This function performs three things
	//- Remove the projectile from the scene
	//- Performs a hit reaction on the object we have collided with
	//- Spawns a particle from the destroy particle class
    private void KillProjectile(HitInfo hit)
    {
        if(_sourceGun.projectileDestroyParticle != null)
             Instantiate
                (
                    _sourceGun.projectileDestroyParticle,
                    hit.point,
                    transform.rotation
                )
                .transform.localScale = transform.localScale;

        // A stop on something that is not hittable is a miss.
        GameEvents.onHit(this, hit.point, hit.collider.GetComponent<IHittable>() == null);

        // Destroy is deferred to the end of the frame, so the caller keeps running this step.
        Destroy(gameObject);
    }

    //This function instantiates our custom prefab and applies the position and
    //normal information of raycast to its transform.
    //This way the object lies flat against the surface of the object.
    private void AddBulletHole(HitInfo hit)
    {
        Transform hole = _sourceGun.GetBulletHole().transform;

        hole.position = hit.point;
        hole.up = hit.normal;
        // A hole on a moving body moves with it.
        hole.SetParent(hit.rigidbody != null ? hit.rigidbody.transform : null, true);
    }

    private void Update()
    {
        // If this projectile doesn't have a "source" gun
        // this means it was spawned on purpose
        // continue existing...
        if (_sourceGun == null)
            return;

        // A shot that met nothing is gone once past the aim's reach (the player aims 1000 units out).
        if ((_transform.position - _start).sqrMagnitude > 1000f * 1000f)
            Destroy(gameObject);
    }

    protected virtual void FixedUpdate()
    {
        // A near-stopped projectile, below about 0.14 units per second, is relaunched along its
        // forward at full projectile speed.
        if (_rb.velocity.sqrMagnitude <= 0.02f)
            _rb.velocity = transform.forward * _projectileSpeed;

        if(bulletDrop == true)
		{
            // Past dropStart, each step subtracts gravity × dropSpeed from vertical speed; with
            // -9.81 and 0.1 that is 0.981 per step. Once below gravity.y it is held at gravity.y.
            if(_rb.velocity.y >= Physics.gravity.y)
			{
                if(Vector3.Distance(_start, transform.position) >= dropStart)
                {
                    _rb.velocity = new Vector3(_rb.velocity.x, _rb.velocity.y + Physics.gravity.y * dropSpeed, _rb.velocity.z);
                }
            }
			else
			{
                _rb.velocity = new Vector3(_rb.velocity.x, Physics.gravity.y, _rb.velocity.z);
            }
        }

        if (castType == CastType.Raycast)
        {
            // Raycast projectiles get only the manual drop above, not Unity gravity.
            _rb.useGravity = false;
        }

        if(!_canHit)
        {
            return;
		}

        Vector3 direction = _rb.velocity;
        direction.Normalize();

        ScanForHit(direction);
	}

	private HitInfo GenerateHitInfo(RaycastHit hit)
    {
        HitInfo info;

        info.collider = hit.collider;
        info.point = hit.point;
        info.normal = hit.normal;
        info.rigidbody = hit.rigidbody;

        return info;
    }

    /// A function to play the spawn the destroy particle in the scene
    public void PlayHitEffect(HitInfo hit)
    {
        // A null check for the destroy particle
        if (_hitControl == null) return;

        // Calls the function to spawn the destroy particle
        _hitControl.OnDestroyParticle(hit);

        // Fade out the VFX before the projectile is removed
        if (_sourceGun.SelfDestructiveCollision && _sourceGun.GetData().category == Gun.Category.Assault)
        {
            if (GetComponentInChildren<TrailRenderer>())
            {
                GetComponentInChildren<TrailRenderer>().autodestruct = true;
                // Assault guns with self-destructive collision fade their trail for 0.5 s before removal.
                Destroy(gameObject, 0.5f);
            }
        }
    }

    /// Scan function to scan for any rigidbody in the direction of the projectile.
    /// Using raycast. This function is also trying to detect if multiple objects were
    /// hit on the route to the target. It will fire them all off
    private void ScanForHit(Vector3 direction)
    {
        RaycastHit[] hits = new RaycastHit[0];

        // Check if the capsuleCast was enabled in the inspector. Instanitate the 
        // _hit class according to that

        switch (castType)
        {
            default:
                break;

            case CastType.CapsuleCast:
                // Scan length is speed (not _projectileSpeed) times the fixed step: 5 units per 0.02 s at the
                // default 250. The capsule spans from the position to 0.25 units ahead.
                hits = Physics.CapsuleCastAll
                    (
                        _transform.position,
                        _transform.position + (_transform.forward * 0.25f),
                        capsuleRadius,
                        direction,
                        speed * Time.fixedDeltaTime,
                        capsuleRaycast_layers
                    );
                break;

            case CastType.Raycast:
                hits = Physics.RaycastAll
                    (
                        _transform.position,
                        direction,
                        speed * Time.fixedDeltaTime,
                        capsuleRaycast_layers
                    );
                break;
        }

        if (hits.Length == 0)
            return;

        //Sort the objects based upon how close they are to the start point
        SortHits(hits);

        // Lets only the first shield in this scan play its hit effect.
        bool hitCheck = false;

        // For each object iterate over
        for (int j = 0; j < hits.Length; ++j)
        {
            // Grab the current object based upon j value
            HitInfo info = GenerateHitInfo(hits[j]);

            // Grab the hit data
            HitData data;

            // Give it information about where the bullet stopped, 
            // the direction it was coming from and the source gun
            data.rb = _rb;
            data.direction = direction;
            // The collider's transform position by default; only hittables get the exact contact
            // point.
            data.hitPoint = info.collider.transform.position;
            data.damage = _damage;
            data.source = _owner;

            data.extraForce = extraForce;

            if(_canHit)
            {
                if (info.collider.gameObject != gameObject)
                {
                    // Owners that do not destroy projectiles deal no damage here.
                    if (!_owner.DestroysProjectile())
                        continue;

                    var hittable = info.collider.GetComponent<IHittable>();

                    // Each hittable is struck at most once per projectile.
                    if (hittable != null && _hittables != null && _hittables.Find(item => item == hittable) == null)
                    {
                        data.hitPoint = hits[j].point;

                        _hittables.Add(hittable);
                        hittable.OnHit(data);
                        GameEvents.onHit(this, data.hitPoint, false);

                        //<-- This is the spawn hit FX  in the world
                        if (!_hitControl.CanHitMultiple())
                        {
                            if (hittable.DestroysProjectile())
                            {
                                _hitControl.OnDestroyParticle(info);
                            }

                            if (info.collider.gameObject.layer != LayerMask.NameToLayer("Translucent"))
                            {
                                AddBulletHole(info);
                            }
                        }
                    }
                }

                if (info.collider.transform.root.gameObject.layer == LayerMask.NameToLayer(Character.layer_shielding))
                {
                    if (info.collider.transform.root.GetComponent<IHittable>() != null)
                    {
                        if (hitCheck == false)
                        { //play shield hit effects
                            hitCheck = true;
                            PlayHitEffect(info);
                        }
                    }
                }

                // Matched by the instantiated name, so renaming the prefab stops pickups
                // exploding; billboard colliders are left alone.
                if (info.collider.transform.root.name == "GemBox(Clone)" && info.collider.transform.GetComponent<Billboard>() == null)
                {
                    info.collider.transform.root.gameObject.GetComponent<GemBox>().Break();
                }
            }

            if (info.collider == _collider)
                continue;

            // <-- This is the spawn hit FX function
            // So this is an IF statement that checks if 
            // the object was a multiHit object 
			if (_hitControl.CanHitMultiple())
				continue;

            // True when the layer bit is already in the gun's ignore mask, since OR-ing it then
            // leaves the mask unchanged.
            if (_sourceGun.ignoreLayerMask == (_sourceGun.ignoreLayerMask | (1 << info.collider.gameObject.layer)))
                continue;

            if (!data.source.DestroysProjectile() && info.collider != null)
                continue;

            // <-- This is more logic to reduce any bug. If the _gunOwner is a
            // player and the projectile hit is a player then don't destroy the projectile
            if (_owner != null)
            {
                // An owner ID of -2 passes through colliders tagged Player; an ID of -1 passes
                // through anything not tagged Player.
                if (_owner != null)
                {
                    // If the gun owner is the player and the hit was a player then
                    // don't destroy the player
                    if (info.collider.gameObject.tag == "Player"
                        && _owner.GetUniqueID() == -2)
                        continue;

                    // Same thing here for enemy vs player
                    if (!info.collider.gameObject.CompareTag("Player")
                        && _owner.GetUniqueID() == -1)
                        continue;
                }
            }
            // Destroy the bullet and create the particle effect on hit
            KillProjectile(info);
            // Hits are nearest first, so this stops at the closest one that kills the projectile.
            break;
        }

        // destroyFlag keeps track if a hittable that destroys the projectile was hit
        bool destroyFlag = true;

        foreach (RaycastHit info in hits)
        {
            var hittable = info.collider.GetComponent<IHittable>();

            if (hittable == null)
                continue;

            if (hittable.DestroysProjectile())
            {
                destroyFlag = false;
                break;
            }
        }

        if (destroyFlag)
        {
            if (!_owner.DestroysProjectile())
                return;

            foreach (RaycastHit info in hits)
            {
                if (info.collider != null)
                {
                    if (info.collider == _collider)
                        continue;

                    // Looks up IHittable on the root, unlike the loop above, which checks the
                    // collider itself.
                    var hittable = info.collider.transform.root.GetComponent<IHittable>();

                    if (hittable == null)
                        continue;

                    KillProjectile(GenerateHitInfo(info));
                    break;
                }
            }
        }
    }

    //Sorts the hits by how close they are to the projectile
	private void SortHits(RaycastHit[] hits)
    {
        // RaycastAll returns hits unordered; this orders by squared distance to each hit's
        // transform, nearest first, not by contact point.
        System.Array.Sort(hits, (RaycastHit x, RaycastHit y) =>
        {
            return (transform.position - x.transform.position).sqrMagnitude <
                (transform.position - y.transform.position).sqrMagnitude ?
                -1 :
                (transform.position - x.transform.position).sqrMagnitude > (transform.position - y.transform.position).sqrMagnitude ? 1 : 0;
        });
    }
}
