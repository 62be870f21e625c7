using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pathfinding;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Unity adds a Rigidbody when Gun is added and won't let it be removed while Gun stays attached,
/// so a dropped gun always has a body to simulate.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Gun : MonoBehaviour, IDroppable
{
    /// <summary>
    /// Values are grouped by thousands: small numbers first, then 1001+, 2001+ and 3001+ blocks.
    /// Unity saves enum fields as their integer, so renumbering a member remaps every saved field
    /// that holds it.
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// Zero is what default(Gun.Type) and any unset serialized field hold.
        /// </summary>
        None = 0,
        Pistol = 1,
        Uzi = 2,
        Sniper = 3,
        AWP = 1001,
        M4A1 = 1002,
        AK47 = 1003,
        VSS = 1004,
        Crossbow = 1005,
        WA2000 = 1006,
        M249 = 1007,
        FAMAS = 1008,
        SciFiAssault = 1009,
        SciFiRoundRifle = 1010,
        Bazooka = 2001,
        Panzerfaust = 2002,
        DP64 = 2003,
        M32 = 2004,
        SciFiLauncher = 2005,
        TriangleLauncher = 2006,
        Railgun = 3001,
        Sport = 3002
    }

    public enum Category
    {
        /// <summary>
        /// Zero is the default, so an unset Category field reads as Invalid.
        /// </summary>
        Invalid = 0,
        Sniper = 1,
        Assault = 2,
        Explosive = 3
    }
    
    private Rigidbody _rb;
    private Collider _collider;
    private GunData _data;
    private int _bulletCount;
    private bool _ignoreBulletCount;
    private IWeaponOwner _owner;
    private ArrayObjectPooling bulletHolePool;
    public int Bullets
    {
        get
        {
            return _bulletCount;
        }
    }
    public Gun.Type GunType
    {
        get
        {
            return _data.type;
        }
    }

    /// <summary>
    /// Frames between shots at the gun's initial fire rate: 30 gives a fire rate of 2.
    /// </summary>
    public float cooldown = 30f;
    /// <summary>
    /// Layers this gun's projectiles fly through without stopping.
    /// </summary>
    public LayerMask ignoreLayerMask;
    /// <summary>
    /// Spawned where one of this gun's projectiles stops; none when unset.
    /// </summary>
    public GameObject projectileDestroyParticle;
    /// <summary>
    /// An assault gun whose projectiles, on hitting, leave their trail to fade out before they go.
    /// </summary>
    public bool SelfDestructiveCollision;
    
    /// <summary>
    /// Header, Space and similar attributes only change Inspector layout; moving fields between
    /// groups leaves saved values intact.
    /// </summary>
    [Header("Sounds")]
    public SoundEffect gunSound;
    
    public SoundEffect gunSoundSecondaryLayer;
    
    public SoundEffect silencedGunSound;
    public SoundEffect reloadSound;
    
    public SoundEffect hurtSound;

    public SoundEffect zoomIn;
    public SoundEffect ZoomOut;

    public SoundEffect GunShellDrop;
    //muffle
    [Header("Muffle")]
    public bool needsMuffle;
    [Space]
    public float inVol;
    public float outVol;
    public float inTime;
    public float outTime;
    
    [Header("Transforms")]
    public GameObject bulletHole;
    [SerializeField]
    public Transform shootPoint;
    
    [SerializeField]
    private Transform magazineDrop;
    [SerializeField]
    private GameObject magazine;
    [SerializeField]
    private Transform shellEject;
    [SerializeField]
    private GameObject bullet;

    [Header("Attachments")]
    [SerializeField]
    private Transform scopeSpot;

    [SerializeField]
    private Transform silencerSpot;
    [SerializeField]
    private MeshRenderer rendererForSkin;
    
    [Header("Sniper blik")]
    [SerializeField]
    private GameObject sniperBlik;
    [Header("Special Effect")]
    public GameObject specialEffect;
    public GameObject specialEffect2;
    private Dictionary<Upgrade.Type, float> _upgradedValues;
    private MeshRenderer[] renderers;
    private bool _silenced;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody>();
        _collider = GetComponent<Collider>();
        renderers = GetComponentsInChildren<MeshRenderer>(true);

        // A held gun follows its holder, not physics, until it is dropped.
        _rb.isKinematic = true;
        InitColliders();
    }
    
    /// <summary>
    /// Callers may omit owner, in which case it arrives as null; ignoreBulletCount is false unless
    /// passed.
    /// </summary>
    public void Initialize(GunData data, [Optional] IWeaponOwner owner, bool ignoreBulletCount = false)
    {
        _data = data;
        _owner = owner;
        _ignoreBulletCount = ignoreBulletCount;

        // Upgrade values are read once here; GetUpgradeValue serves them from this table.
        _upgradedValues = new Dictionary<Upgrade.Type, float>();
        foreach (Upgrade.Type upgrade in Enum.GetValues(typeof(Upgrade.Type)))
            _upgradedValues[upgrade] = FindUpgradeValue(upgrade);

        bulletHolePool = new ArrayObjectPooling(bulletHole != null ? bulletHole : The.Resources.bulletHole, 10);
        _bulletCount = GetBulletsFromAttachment();

        UpdateAttachments();
    }

    public bool IsSilenced()
    {
        return _silenced;
    }
    
    public bool IsEmpty()
    {
        return !_ignoreBulletCount && _bulletCount <= 0;
    }
    
    public void Reload()
    {
        _bulletCount = GetBulletsFromAttachment();

        if (reloadSound != null)
            reloadSound.Play();
    }
    
    public void UpdateAttachments()
    {
        UpdateAttachments(_data.type);
    }

    /// <summary>
    /// The pooled holes are reused oldest first once all of them are out.
    /// </summary>
    public GameObject GetBulletHole()
    {
        return bulletHolePool.getAvailabeObject();
    }
    
    /// <summary>
    /// A call with only a type passes skinToUse as -1.
    /// </summary>
    public void UpdateAttachments(Gun.Type type, int skinToUse = -1)
    {
        // A gun missing from the save shows its first skin and no attachments.
        GunSave save = Var.save.arsenal.guns.Find(g => g.type == type);
        int skin = skinToUse >= 0 ? skinToUse : save != null ? save.selected_skin : 0;

        if (rendererForSkin != null && _data.skins != null && skin < _data.skins.skins.Count)
            rendererForSkin.material.mainTexture = _data.skins.skins[skin];

        // The spots are cleared, then each saved attachment is placed on the spot it fits; a gun
        // without spots shows none.
        foreach (Transform spot in new[] { scopeSpot, silencerSpot })
            if (spot != null)
                foreach (Transform child in spot)
                    Destroy(child.gameObject);

        if (save != null && scopeSpot != null && silencerSpot != null)
        {
            foreach (string id in save.attachments)
            {
                AttachmentsData.Data attachment = The.Resources.GetAttachment(id);
                Instantiate(attachment.prefab, attachment.spot == AttachmentSpot.Scope ? scopeSpot : silencerSpot, false);
            }
        }

        _silenced = GetUpgradeValue(Upgrade.Type.Silencer) > 0f;
    }

    public bool IsPlayerGun()
    {
        return _owner is Player;
    }

    public int GetBullets()
    {
        return _bulletCount;
    }
    
    /// <summary>
    /// The magazine size: the Ammo upgrade's value, 20 for a gun without it.
    /// </summary>
    public int GetBulletsFromAttachment()
    {
        return Mathf.RoundToInt(GetUpgradeValue(Upgrade.Type.Ammo));
    }

    public float GetUpgradeValue(Upgrade.Type upgrade)
    {
        return _upgradedValues[upgrade];
    }

    /// <summary>
    /// Reads the value at the level saved for this gun's attachment of that upgrade. Only the
    /// player's guns are upgraded; any other gun reads level 0.
    /// </summary>
    public float FindUpgradeValue(Upgrade.Type upgrade)
    {
        int level = 0;

        if (IsPlayerGun())
        {
            string id = The.Resources.GetAttachment(_data.type, upgrade).id;
            AttachmentSave saved = Var.save.arsenal.attachments.Find(a => a.id == id);

            if (saved != null)
                level = saved.level;
        }

        return _data.GetUpgradeValue(upgrade, level);
    }
    
    /// <summary>
    /// canHit stays true unless a caller passes false. The shot takes no round: callers call
    /// RemoveBullet once per trigger pull.
    /// </summary>
    public void Shoot(Vector3 direction, IHittable parent, bool canHit = true)
    {
        Projectile projectile = GetProjectile();

        projectile.SetOwner(_owner);
        projectile.SetDamage(Mathf.RoundToInt(GetUpgradeValue(Upgrade.Type.Damage)));
        // The shooter is listed first, so its own projectile passes through it.
        projectile.AddToHittables(parent);
        projectile.MoveTowards(this, direction, canHit);

        SoundEffect shot = _silenced ? silencedGunSound : gunSound;
        if (shot != null)
            shot.Play3D();

        if (gunSoundSecondaryLayer != null && !_silenced)
            gunSoundSecondaryLayer.Play3D();
        if (needsMuffle)
            The.UISounds.MuffleDip(inVol, outVol, inTime, outTime);
    }

    //Polymorphism Refactor
    public virtual GameObject GetPlayerBullet(Vector3 position)
    {
        return Instantiate(GetBulletPrefab(), position, shootPoint.rotation);
    }

    public void RemoveBullet()
    {
        if (!_ignoreBulletCount)
            _bulletCount--;
    }

    private Projectile GetProjectile()
    {
        return GetPlayerBullet(GetShootPoint()).GetComponent<Projectile>();
    }
    
    /// <summary>
    /// The gun's own bullet, else the game's default one.
    /// </summary>
    public GameObject GetBulletPrefab()
    {
        return bullet != null ? bullet : The.Resources.bullet;
    }

    public void OnDrop()
    {
        transform.SetParent(null, true);
        _rb.isKinematic = false;

        if (_collider != null)
            _collider.enabled = true;

        ToggleBlikState(false);
    }
    
    /// <summary>
    /// A held gun's colliders are off, so no bullet stops on it; OnDrop turns its own back on.
    /// </summary>
    public void InitColliders()
    {
        foreach (Collider c in GetComponentsInChildren<Collider>(true))
            c.enabled = false;
    }
    
    public Vector3 GetShootPoint()
    {
        return shootPoint.position;
    }
    
    public Transform GetShellSpawn()
    {
        return shellEject;
    }
    
    public GunData GetData()
    {
        return _data;
    }

    /// <summary>
    /// How long the camera holds on after a shot: the time between shots, in seconds.
    /// </summary>
    public float HoldCameraDelay()
    {
        return GetUpgradeValue(Upgrade.Type.FireRate);
    }

    public void ToggleRenderers(bool on)
    {
        foreach (MeshRenderer r in renderers)
            r.enabled = on;
    }
    
    public void ToggleBlikState(bool on)
    {
        if (sniperBlik != null)
            sniperBlik.SetActive(on);
    }
}
