using System;
using System.Linq;
using UnityEngine;
using Cinemachine;
using Sirenix.OdinInspector;

using DG.Tweening;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The player as shooter and hit target. Start reads Character, Health and PlayerCamera from this
/// GameObject, so all three must be present. It also needs a CharacterController and a
/// FirstPersonHands child.
/// </summary>
public class Player : MonoBehaviour, IHittable, IWeaponOwner
{
    private const string target_Y = "Target_Y";
    private const string target_X = "Target_X";


    public static Action<float> onReloadingProgress = delegate { };
    public static Action<Gun> onWeaponUpdated = delegate { };

    public static Player current;

    private Character _character;
    private PlayerCamera _cam;
    private Transform _followTarget;
    private Vector2 _previousLook;
    private Health _health;
    private FirstPersonHands _hands;
    private bool _reloading;

    private Gun _gun;

    private ShootingMode _mode;
    private Camera _mainCam;
    private bool _useControls = false;

    public Gun CurrentGun => _gun;

    public Health Health => _health;
    public CharacterController Controller => _character.Controller;
    public ShootingMode Mode => _mode;

    public bool UseControls
    {
        get => _useControls;
        set => _useControls = value;
    }
    public Camera Cam => _cam.Cam;

    /// <summary>
    /// Applies the sniper range only in sniper mode.
    /// </summary>
    public void Initialize(ShootingMode mode, SniperShootingRange range)
    {
        _mode = mode;
        _mainCam = Camera.main;

        // Initialize may come before Start, so the camera is taken here too.
        _cam = GetComponent<PlayerCamera>();
        if (mode == ShootingMode.Sniper)
        {
            _cam.SetRange(range);
        }
    }

    private void Start()
    {
        _character = GetComponent<Character>();
        _health = GetComponent<Health>();
        _cam = GetComponent<PlayerCamera>();
        _hands = GetComponentInChildren<FirstPersonHands>(true);

        for (int i = 0; i < _character.animators.Count; i++) _character.animators[i].updateMode = AnimatorUpdateMode.Normal;

        TurnOffShadows();

        // The save's selected gun of the level's category, held under the camera.
        GunData data = The.Resources.GetGunData(Var.save.arsenal.selected_guns[Var.GetCategoryFromMode(_mode)]);
        _gun = Instantiate(data.gun, _cam.Cam.transform);
        _gun.Initialize(data, this);
        GameEvents.onWeaponUpdated(_gun);

        _hands.SetGun(_gun);

        AddWeapon();

        current = this;
        _cam.ChangeMode(_mode == ShootingMode.Sniper ? Cameras.FirstPerson : Cameras.ThirdPerson);
        TogglePlayerModel(_cam.Mode);

        _followTarget = _cam.Cam.transform;

        GameEvents.onPlayerCreated(this);
        Actor.onCameraTargetChanged();
    }

    private void TogglePlayerModel(Cameras cam)
    {
        _hands.gameObject.SetActive(cam == Cameras.FirstPerson);

        if (cam == Cameras.FirstPerson)
        {
            GameObject[] thirdItems = _cam.ThirdPerson.gameObject.GetDescendantsWithTag("Player_3rdPerson").Select(item => item.gameObject).ToArray();
            for (int i = 0; i < thirdItems.Length; i++)
            {
                thirdItems[i].SetActive(false);
            }
        }
    }

    //Weapons are added to the _gun (used in weapon calculations)
    //By calculating the full weapon equipped list, the weapon upgrades are calculating at the same time
    public void AddWeapon()
    {
        _gun.UpdateAttachments();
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
            _health.OnDamage(data.damage);

        PlayHurtSound(data);

        GameEvents.onPlayerHit(this, data);
        if (!_health.IsAlive())
            GameEvents.onPlayerKilled(this, data);
    }

    private void PlayHurtSound(Projectile.HitData data)
    {
        The.Camera.GetMainCam().Shake(transform.position, 0.1f, 0.35f);

        Vector3 direction = data.direction;
        direction.Normalize();
        transform.forward = direction;

        if (data.rb != null)
            data.rb.AddForce(direction * 2.5f + Vector3.up * 2.5f + -transform.right * -transform.right.x * 1.5f, ForceMode.Impulse);

        // A source ID of -2 (the player's own shot) only muffles the music; any other source
        // plays the hurt sound.
        if (data.source.GetUniqueID() == -2)
            The.UISounds.MuffleMusic();
        else
            The.UISounds.playerHurt.Play();

        float unmuffleDelay = 1.05f;

        // Empty tween used as a timer: after 1.05 s the music returns. OnKill also fires if the
        // tween is killed early.
        DOTween.To(() => 0, value => { }, 0, unmuffleDelay).OnKill(() => The.UISounds.UnMuffleMusic());
    }

    //Shoots a bullet towards the given direction
    //The given direction is normally the center of the camera
    //All shooting logic is handled by the gun
    private void OnShoot(Vector3 direction, bool removeBullet = true)
    {
        GunData data = _gun.GetData();
        The.Camera.GetMainCam().Shake(_gun.GetShootPoint(), data.shakeAmp, data.shakeFreq, data.shakeTime);
        _gun.Shoot(direction, this);

        _hands.PlayShoot();

        if(removeBullet)
            _gun.RemoveBullet();

        CheckReload();
    }

    private void CheckReload()
    {
        // Starts a reload only when the magazine is empty and none is running. Reload runs on
        // kill, so also when the tween is killed before reaching 1.
        if(!IsReloading() && _gun.IsEmpty())
		{
            DOVirtual.Float(0f, 1f, GetReloadTime(), time => ProgressReload(time)).OnKill(() => _gun.Reload());
		}
    }

    private float GetReloadTime()
	{
        return _gun.GetUpgradeValue(Upgrade.Type.RealoadSpeed);
    }

    public void ReloadAnimation()
	{
        _hands.Animator.SetTrigger(Character.trigger_reload);
	}

    public void ProgressReload(float time)
	{
        ReloadTick(time);
    }

    private void ReloadTick(float progress)
	{
        _reloading = progress < 1f;
        onReloadingProgress?.Invoke(progress);
    }

    public bool IsReloading() => _reloading;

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
        // Only the last pellet consumes the round: with 8 pellets, indices 0 to 6 keep it and
        // index 7 takes it.
        bool removeBullet = bulletIndex == _gun.GetData().bulletsPerShot - 1;

        OnShoot(direction, removeBullet);

        // True tells the caller the shot is complete.
        return removeBullet;
    }

    /// <summary>
    /// Shoots one round at the centre of the screen.
    /// </summary>
    public void Shoot()
    {
        OnShoot(CalculateDirection(_mainCam.ViewportToScreenPoint(new Vector3(0.5f, 0.5f)), 0));
    }

    /// <summary>
    /// missRange shifts the aim point off the hit before normalising.
    /// </summary>
    public void Shoot(Hit hit, Vector3 missRange)
    {
        OnShoot((hit.point - _gun.GetShootPoint() + missRange).normalized);
    }

    public void AimAt(Transform target)
    {
        transform.forward = (target.position - transform.position).normalized;
    }

    public void UpdateAim(Transform target)
    {
        AimAt(target);
    }

    private Vector3 CalculateDirection(Vector3 center, int bulletIndex)
    {
        Ray ray = _mainCam.ScreenPointToRay(center);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 1000f))
        {
            return (hit.point - _gun.GetShootPoint()).normalized;
        }

        // With nothing within 1000 units the shot follows the camera's ray.
        return ray.direction;
    }

    public void ToggleVisual(bool show)
    {
        _character.Head.GetComponent<SkinnedMeshRenderer>().enabled = show;
    }

    private void Update()
    {
        if (_useControls == false)
            return;

        Vector2 look = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
        float camYaw = _cam.Cam.transform.rotation.eulerAngles.y;

        if (_cam.Mode == Cameras.FirstPerson)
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

        if (_cam.Mode == Cameras.ThirdPerson && Input.GetKeyDown(KeyCode.Space))
        {
            CharacterController cc = _character.Controller;
            // The whole hop happens in this one Move call.
            cc.Move(Vector3.up * 0.75f + transform.forward * 0.25f);
        }

        if (Input.GetButtonDown("Switch Shooting Mode"))
        {
            _cam.ChangeMode(_cam.Mode == Cameras.FirstPerson ? Cameras.ThirdPerson : Cameras.FirstPerson);
            TogglePlayerModel(_cam.Mode);

            if (_cam.Mode == Cameras.FirstPerson)
                _gun.UpdateAttachments();
        }
    }

    public bool DestroysProjectile()
    {
        return true;
    }

    public int GetUniqueID()
    {
        return -2;
    }

}
