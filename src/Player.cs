using System;
using System.Linq;
using UnityEngine;
using Cinemachine;
using GalleZo.Services;
using Sirenix.OdinInspector;

using DG.Tweening;
using Mkey;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The player as shooter and hit target. Start reads Character, Health and PlayerCamera from this
/// GameObject, so all three must be present.
/// </summary>
public class Player : MonoBehaviour, IHittable
{
    private const string target_Y = "Target_Y";
    private const string target_X = "Target_X";


    public static Action<float> onReloadingProgress = delegate { };
    public static Action<Gun> onWeaponUpdated = delegate { };

    private Character _character;
    private PlayerCamera _cam;
    private Transform _followTarget;
    private Vector2 _previousLook;
    private Health _health;

    private Gun _gun;

    private ShootingMode _mode;
    private Camera _mainCam;
    private bool _useControls = false;

    public Gun CurrentGun => _gun;

    public Health Health => _health;
    public ShootingMode Mode => _mode;

    public bool UseControls
    {
        get => _useControls;
        set => _useControls = value;
    }
    public Camera Cam => _cam.Cam;

    /// <summary>
    /// Applies the sniper range only in sniper mode; third-person mode marks enemies as in game.
    /// </summary>
    public void Initialize(ShootingMode mode, SniperShootingRange range)
    {
        _mode = mode;
        _mainCam = Camera.main;

        if (mode == ShootingMode.SNIPER)
        {
            _cam.SetRange(range);
        }

        if (_mode == ShootingMode.THIRD)
            GameplayManager.Instance.EnemyManager.InGame = true;
    }

    private void Start()
    {
        _character = GetComponent<Character>();
        _health = GetComponent<Health>();
        _cam = GetComponent<PlayerCamera>();

        for (int i = 0; i < _character.animators.Count; i++) _character.animators[i].updateMode = AnimatorUpdateMode.Normal;

        TurnOffShadows();

        _gun = GameData.Instance.playerProgress.GetSelectedWeaponStats();
        _gun.Init(this, true, true, _cam.Cam.transform);

        Weapons.Instance.Show(_gun.WeaponType, _gun.Index);

        AddWeapon();

        TogglePlayerModel(_mode == ShootingMode.FIRST ? Cameras.FIRST : Cameras.THIRD);

        _followTarget = _cam.Cam.transform;
    }

    private void TogglePlayerModel(Cameras cam)
    {
        GetComponent<Player_GunController>().TogglePlayerModel(cam);

        if (cam == Cameras.FIRST)
        {
            GameObject[] thirdItems = _cam.ThirdPerson.gameObject.GetDescendantsWithTag("Player_3rdPerson").Select(item => item.gameObject).ToArray();
            for (int i = 0; i < thirdItems.Length; i++)
            {
                thirdItems[i].SetActive(false);
            }
        }
    }

    private void CheckRequiredWeapon(Gun.Type gt)
	{
        if(GameplayManager.Instance != null && GameplayManager.Instance.GameModes.mainGameModes.OneShotKill)
		{
            _gun.GetSingleHitWeaponIndex();
		}
	}

    //Weapons are added to the _gun (used in weapon calculations)
    //By calculating the full weapon equipped list, the weapon upgrades are calculating at the same time
    public void AddWeapon()
    {
        CheckRequiredWeapon(_gun.WeaponType);

        PlayerAttachmentData regportData = Selections.Regular_Support.Get();

        PlayerAttachmentData[] data = new PlayerAttachmentData[]
        {
            Selections.Optics.Get(),
            Selections.Barrels.Get(),
            Selections.Underbarrels.Get(),
            Selections.Grips.Get(),
            Selections.Rears.Get(),
            Selections.Bodies.Get(),
            regportData,
            Selections.Stickers.Get() // must be last as -_customData ends up altered
        };

        // Pairs the selected custom support attachment with its maxed version; SelectedIndex must
        // be a valid index into CustomData.
        PlayerAttachment[] regportSaveData = new PlayerAttachment[] { regportData.CustomData[regportData.SelectedIndex], regportData.maxedAttachment };

        _gun.AttachWeapon(data, regportSaveData);
 
        Player_GunController pgC = GetComponent<Player_GunController>();

        if (pgC != null)
            pgC.SetAnimationLayers(_gun.WeaponType, _gun.Index);
    }

    private void TurnOffShadows()
    {
        // Assumes child 1 holds the model; every descendant tagged Player_3rdPerson must carry a
        // SkinnedMeshRenderer or this throws.
        Transform t = transform.GetChild(1).transform;

        SkinnedMeshRenderer[] smrs = t.GetDescendantsWithTag("Player_3rdPerson").Select(item => item.GetComponent<SkinnedMeshRenderer>()).ToArray();

        for (int i = 0; i < smrs.Length; i++)
        {
            smrs[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
    }

    public void OnHit(Projectile.HitData data)
    {
        if(_health != null)
            _health.OnHit(data.damage);

        PlayHurtSound(data);
    }

    private void PlayHurtSound(Projectile.HitData data)
    {
        ShakyCam.Shake(0.1f, 0.35f);

        Vector3 direction = data.direction;
        direction.Normalize();
        transform.forward = direction;

        if (data.rb != null)
            data.rb.AddForce(direction * 2.5f + Vector3.up * 2.5f + -transform.right * -transform.right.x * 1.5f, ForceMode.Impulse);

        // A source ID of -2 picks the menu track instead of the hurt track.
        if (data.source.GetUniqueID() == -2)
            GameplayManager.Instance.MusicPlayer.CrossFade(MusicType.MENU);
        else
            GameplayManager.Instance.MusicPlayer.CrossFade(MusicType.HURT);

        float preRicochetDelay = 1.05f;
        if (EmphasisManager.Instance != null && EmphasisManager.Instance.boostedHealth)
            preRicochetDelay = 0.4f;

        // Empty tween used as a timer: after 1.05 s, or 0.4 s with boosted health, the level's
        // music returns. OnKill also fires if the tween is killed early.
        DOTween.To(() => 0, value => { }, 0, preRicochetDelay).OnKill(() => GameplayManager.Instance.MusicPlayer.CrossFade(Level.Location));
    }

    public void RemoveSpecialBullet()
    {
        _gun.specialBullet = null;
    }

    //Shoots a bullet towards the given direction
    //The given direction is normally the center of the camera
    //All shooting logic is handled by the gun
    private void OnShoot(Vector3 direction, bool removeBullet = true)
    {
        _cam.ApplyRecoil(_gun.CamRecoil);
        _gun.Shoot(direction, removeBullet);

        Weapons.Instance.Animate(_gun.WeaponType, RandomValues.Instance.Value(0, 1000));

        if(removeBullet)
            _gun.specialBullet = null;

        CheckReload();
    }

    private void CheckReload()
    {
        // Starts a reload only when the magazine is empty and none is running. Reload runs on
        // kill, so also when the tween is killed before reaching 1.
        if(!IsReloading() && _gun.Bullet.ammo <= 0)
		{
            DOVirtual.Float(0f, 1f, GetReloadTime(), time => ProgressReload(time)).OnKill(() => _gun.Reload());
		}
    }

    private float GetReloadTime()
	{
        float reloadTime = _gun.ReloadTime;

        if(GameplayManager.Instance != null && GameplayManager.Instance.ArenaHandler.inArena == true && _gun.IsLinearShootingAnger())
		{
            float timeSpanPassed = GameplayManager.Instance.TimeSpanPassed;
            // Guards the division below, where a zero span would give an infinite or NaN result.
            if (timeSpanPassed <= 0)
                timeSpanPassed = 1;

            Gun.BulletProps bullet = _gun.Bullet;

            if(bullet.ammo <= 0)
			{
                MinMaxFloat minMaxReloadTime = _gun.MinMaxReloadTime;
                float currentReload = _gun.CurrentReloadTime;
                float reduceAmount = (currentReload / (timeSpanPassed / 1.33f)) * timeSpanPassed;

                float newReloadTime = currentReload - reduceAmount;
                // Clamped to the gun's minimum; the result is stored on the gun, so later reloads
                // start from it.
                if (newReloadTime < minMaxReloadTime.min)
                    newReloadTime = minMaxReloadTime.min;

                _gun.SetReload(newReloadTime);
                reloadTime = newReloadTime;
            }
		}

        return reloadTime;
    }

    public void ReloadAnimation()
	{
        Weapons.Instance.Animate(_gun.WeaponType, Weapons.Instance.GetAnimator(_gun.WeaponType).GetAnimationHash(Weapons.ANIM_RELOAD));
	}

    public void ProgressReload(float time)
	{
        _gun.ReloadProgress(out float currentTime);

        ReloadTick(currentTime);
    }

    private void ReloadTick(float ReloadProgress)
	{
        HUD.Reload(ReloadProgress);
        onReloadingProgress?.Invoke(ReloadProgress);
    }

    public bool IsReloading() => HUD.reloading;

    public Transform GetTarget()
    {
        return null;
    }

    public bool IgnoreMultiHitCheck()
    {
        return false;
    }

    public bool Shoot(UICrosshair crosshair, int bulletIndex)
    {
        Vector3 direction = CalculateDirection(_mainCam.NormalizedToScreenPoint(crosshair.Center), bulletIndex);
        // Only the last pellet consumes the round and clears the special bullet: with 8 pellets,
        // indices 0 to 6 keep it and index 7 removes it.
        bool removeBullet = bulletIndex == _gun.Pellets - 1;

        OnShoot(direction, removeBullet);

        // True tells the caller the shot is complete.
        return removeBullet;
    }

    private Vector3 CalculateDirection(Vector3 center, int bulletIndex)
    {
        Ray ray = _mainCam.ScreenPointToRay(center);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 1000f))
        {
            return (hit.point - _gun.StartPos().position).normalized;
        }

        // A zero direction when nothing lies within 1000 units.
        return new Vector3();
    }

    public void ToggleVisual(bool show)
    {
        _character.Head.GetComponent<SkinnedMeshRenderer>().enabled = show;
    }

    private void Update()
    {
        // Gun props update every frame, even while controls are off.
        if (_mode == ShootingMode.FIRST || (_cam && _cam.cam == Cameras.THIRD))
            _gun.UpdateProps();

        if (_useControls == false)
            return;

        Vector2 look = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
        float camYaw = _cam.Cam.transform.rotation.eulerAngles.y;

        if (_mode == ShootingMode.FIRST)
        {
            // First person: the body follows camera yaw only; pitch stays with the camera.
            transform.rotation = Quaternion.Euler(0f, camYaw, 0f);
            _cam.Rotate(look);
        }
        else
        {
            Vector3 dir = transform.position - _mainCam.transform.position;
            dir.Normalize();
            // At 60 fps the blend factor is about 15 × 0.0167 ≈ 0.25 per frame.
            transform.forward = Vector3.Slerp(transform.forward, dir, Time.deltaTime * 15f);
        }

        if (_mode == ShootingMode.THIRD && Input.GetKeyDown(KeyCode.Space))
        {
            CharacterController cc = _character.Controller;
            // The whole hop happens in this one Move call.
            cc.Move(Vector3.up * 0.75f + transform.forward * 0.25f);
        }

        if (Input.GetButtonDown("Switch Shooting Mode"))
        {
            _mode = _mode == ShootingMode.FIRST ? ShootingMode.THIRD : ShootingMode.FIRST;
            _cam.ChangeMode(_mode == ShootingMode.FIRST ? Cameras.FIRST : Cameras.THIRD);
            TogglePlayerModel(_mode == ShootingMode.FIRST ? Cameras.FIRST : Cameras.THIRD);

            if (_mode == ShootingMode.FIRST)
                _gun.AttachWeapon(Selections.Optics.Get());
        }
    }

    public bool DestroysProjectile()
    {
        return true;
    }

}
