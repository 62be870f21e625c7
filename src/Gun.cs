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
    private ArrayObjectPooling bulletPool;
    public int Bullets
    {
        get
        {
            return 0;
        }
    }
    public Gun.Type GunType
    {
        get
        {
            return default(Gun.Type);
        }
    }
    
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
    }
    
    /// <summary>
    /// Callers may omit owner, in which case it arrives as null; ignoreBulletCount is false unless
    /// passed.
    /// </summary>
    public void Initialize(GunData data, [Optional] IWeaponOwner owner, bool ignoreBulletCount = false)
    {
    }

    public bool IsSilenced()
    {
        return false;
    }
    
    public bool IsEmpty()
    {
        return false;
    }
    
    public void Reload()
    {
    }
    
    public void UpdateAttachments()
    {
    }

    public GameObject GetBulletHole()
    {
        return null;
    }
    
    /// <summary>
    /// A call with only a type passes skinToUse as -1.
    /// </summary>
    public void UpdateAttachments(Gun.Type type, int skinToUse = -1)
    {
    }

    public bool IsPlayerGun()
    {
        return false;
    }

    public int GetBullets()
    {
        return 0;
    }
    
    public int GetBulletsFromAttachment()
    {
        return 0;
    }

    public float GetUpgradeValue(Upgrade.Type upgrade)
    {
        return 0f;
    }

    public float FindUpgradeValue(Upgrade.Type upgrade)
    {
        return 0f;
    }
    
    /// <summary>
    /// canHit stays true unless a caller passes false.
    /// </summary>
    public void Shoot(Vector3 direction, IHittable parent, bool canHit = true)
    {
    }

    //Polymorphism Refactor
    public virtual GameObject GetPlayerBullet(Vector3 position)
    {
        return null;
    }

    public void RemoveBullet()
    {
    }

    private Projectile GetProjectile()
    {
        return null;
    }
    
    public GameObject GetBulletPrefab()
    {
        return null;
    }

    public void OnDrop()
    {
    }
    
    public void InitColliders()
    {
    }
    
    public Vector3 GetShootPoint()
    {
        return default(Vector3);
    }
    
    public Transform GetShellSpawn()
    {
        return null;
    }
    
    public GunData GetData()
    {
        return null;
    }

    public float HoldCameraDelay()
    {
        return 0f;
    }

    public void ToggleRenderers(bool on)
    {
    }
    
    public void ToggleBlikState(bool on)
    {
    }
}
