using System;
using System.Collections.Generic;
using DG.Tweening;
using Lean.Touch;
using UnityEngine;

public class Controls : MonoBehaviour
{
    public static Action<Vector3> onShoot;
    public static Action<Focus, Focus> onFocusChanged;
    [SerializeField]
    private UIControls uiGameplay;
    [SerializeField]
    private CinemaCameraController camController;
    [SerializeField]
    private UICrosshair crosshair;

    private List<Projectile> _specialProjectiles;
    private CameraConfig _config;
    private Focus _focus;

    private MovementControls _moving;
    private ShootControls _shooting;
    
    

    private DG.Tweening.Tween _zoom;

    private State _state = State.Inactive;

    private Player _player;
    
    private bool _focusing;
    private bool _unfocusing;
    
    private bool _wantsToFocus;
    private float _returnDelay;
    
    private Rect _area;

    private bool _gameBegan;

    private void Awake()
    {
        The.Controls = this;
        _focus = Focus.Default;
        uiGameplay = GetComponent<UIControls>();
        _specialProjectiles = new();
    }

    private void OnEnable()
    {
        GameEvents.onGameReady += GameReady;
        GameEvents.onGameStatusChanged += OnGameEnd;
        GameEvents.onWeaponUpdated += OnWeaponChanged;
    }

    private void OnDisable()
    {
        GameEvents.onGameReady -= GameReady;
        GameEvents.onGameStatusChanged -= OnGameEnd;
        GameEvents.onWeaponUpdated -= OnWeaponChanged;
    }

    private void OnWeaponChanged(Gun gun)
    {
        // The new gun's fire rate is the delay between shots (the controls made later take it then).
        _shooting?.SetShootDelay(gun, gun.GetUpgradeValue(Upgrade.Type.FireRate));
        crosshair.SetGun(gun);
    }

    private void OnGameEnd(ObjectivesTracker.Status status, ObjectivesTracker.StatusData data)
    {
        if (status != ObjectivesTracker.Status.None)
            GameOver(status == ObjectivesTracker.Status.Win);
    }

    private void GameReady()
    {
        _player = Player.current;

        // _shooting is created here. GameUpdate only reaches it after the state below becomes
        // Active.
        CreateControls();
        UpdateControlsUI();

        _state = State.Active;
        _gameBegan = true;
    }

    public void GameOver(bool won)
    {
        _state = won ? State.Win : State.Lose;
        _gameBegan = false;
    }

    public void SetPlayer(Player player)
    {
        _player = player;
        CreateControls();
    }

    public void Initialize(World world)
    {
        _config = world.GetConfig();
    }

    private void OnDestroy()
    {
        _shooting?.Dispose();
    }

    public void GameUpdate(float delta)
    {
        // Returning early while Inactive keeps a not-yet-created _shooting from being used.
        if (_state == State.Inactive)
            return;
        
        var fingers = GetFingers() ?? new List<LeanFinger>();
        
        camController.GameUpdate(delta);
        crosshair.GameUpdate(delta);
        _moving.Update(delta, fingers);
        // Shots come from the shooting controls, only while Active and no UI element is pressed.
        _shooting.Update(delta, fingers, crosshair.GetScreenPos(), _state == State.Active && CanShoot());

        switch (_state)
        {
            case State.Active:
                break;
            case State.Lose:
            case State.Win:
                // Movement is stopped only once no zoom is pending.
                if (GetZoomTime() <= 0)
                    _moving.OnGameEnd();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private List<LeanFinger> GetFingers()
    {
        if (uiGameplay == null)
            return null;
        
        // While the gameplay UI is active no fingers are passed on, so touches do not shoot.
        return uiGameplay.Active ? null : LeanTouch.Fingers;
    }

    private bool CanShoot()
    {
        if (uiGameplay == null)
            return false;
        return !uiGameplay.Pressed;
    }

    public void OnFocus()
    {
        // Focusing hides the main shot behind the perspective camera; unfocusing releases it
        // again, so the counter stays balanced.
        if (_focusing)
            camController.UsePerspectiveCam(true);
        if (_unfocusing)
            camController.ReleasePerspective(true);
        camController.SetFov(GetTargetFov());
        _wantsToFocus = false;

        _focusing = false;
        _unfocusing = false;
        
        UpdateControlsUI();
    }

    public void UpdateControlsUI()
    {
        uiGameplay.UpdateUI(_focus, CanShoot(), _player.Mode);
    }

    public Focus GetFocus()
    {
        return _focus;
    }

    public void TryToShoot()
    {
        if (_state != State.Active)
            return;

        if (!CanShoot())
            return;

        ActualShoot(true);
    }

    private void ActualShoot(bool final, int bulletIndex = 0)
    {
        List<Transform> muzzles;

        // An empty magazine fires nothing: the reload that emptied it refills it first.
        if (_player.CurrentGun.IsEmpty())
            return;

        // Every gun fires from its one shoot point.
        muzzles = new List<Transform> { _player.CurrentGun.shootPoint };

        // The final shot fires every pellet through the crosshair, the last one taking the round;
        // otherwise only pellet bulletIndex is fired.
        int first = final ? 0 : bulletIndex;
        int last = final ? _player.CurrentGun.GetData().bulletsPerShot - 1 : bulletIndex;

        foreach (var muzzle in muzzles)
        {
            for (int i = first; i <= last; i++)
                _player.Shoot(crosshair, i);
            onShoot?.Invoke(muzzle.position);
        }
    }

    /// <summary>
    /// Swipes turn the camera; a sniper shoots when the touch is released, other guns while it is
    /// held.
    /// </summary>
    private void CreateControls()
    {
        _moving = new MovementControls();
        _shooting = _player.Mode == ShootingMode.Sniper ? new ShootOnReleaseControls() : new ShootOnHold();
        _shooting.onShoot += () => ActualShoot(true);
        OnWeaponChanged(_player.CurrentGun);
    }

    /// <summary>
    /// Drops a pending zoom: the focus stays as it is.
    /// </summary>
    public void Cancel()
    {
        _zoom.Kill();
        ResetFocusBools();
    }

    public void SetFocus(Focus focus)
    {
        var lastFocus = _focus;
        _wantsToFocus = true;

        // Focusing depends on the new focus being Focused. Unfocusing depends on the previous
        // focus being it.
        _focusing = focus == Focus.Focused;
        _unfocusing = lastFocus == Focus.Focused;

        _focus = focus;

        float delay = 0;
        _returnDelay = 0;

        if (_focusing)
        {
            _zoom.Kill();
            delay = 0;
        }

        if (_unfocusing)
        {
            _zoom.Kill();
            _returnDelay = GetZoomOutTime();
            delay = _returnDelay;
        }

        // Here GetZoomTime equals delay unless both focusing and unfocusing hold. Only that case
        // schedules the tween, with 0.4 s at timeScale 5, which is about 0.08 s. Every other case
        // calls OnFocus at once.
        if (GetZoomTime() != delay)
        {
            _zoom = DOVirtual.DelayedCall(delay, OnFocus);
            _zoom.timeScale = 5;
        }
        else
        {
            Debug.LogWarning(focus);
            OnFocus();
        }

        onFocusChanged?.Invoke(lastFocus, focus);
        
    }

    public float GetZoomTime()
    {
        if (_wantsToFocus)
        {
            // OnFocus clears all three flags, so this returns 0 after a focus completes.
            return _focusing ? 0 : _unfocusing ? _returnDelay : 0;
        } 

        return _unfocusing ? GetZoomOutTime() : 0;
    }

    public float GetZoomOutTime()
    {
        return 2f / 5f;
    }

    private float GetTargetFov()
    {
        // Focused zooms to the gun's zoom fov; otherwise the config's NORMAL.
        float fov = _focus == Focus.Focused ? _player.CurrentGun.GetData().zoomFov : _config.NORMAL;

        return fov;
    }

    public void OnFocus(Focus focus)
    {
        _focus = focus;
        OnFocus();
    }

    public bool IsProjectileActive()
    {
        return _specialProjectiles.Count > 0;
    }

    public void AddProjectile(Projectile p)
    {
        _specialProjectiles.Add(p);
    }
    
    public void RemoveProjectile(Projectile p)
    {
        _specialProjectiles.Remove(p);
    }

    private void ResetFocusBools()
    {
        _wantsToFocus = false;
        _unfocusing = false;
        _focusing = false;
    }

    public enum State
    {
        Inactive,
        Active,
        Lose,
        Win
    }
}
