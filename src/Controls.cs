using System;
using System.Collections.Generic;
using DG.Tweening;
using Lean.Touch;
using Opsive.BasicFPSWeapons.Demo.Objectives;
using UnityEngine;

public class Controls : MonoBehaviour
{
    public static Action<Vector3> onShoot;
    public static Action<Focus, Focus> onFocusChanged;
    [SerializeField]
    private UIGameplay uiGameplay;
    [SerializeField]
    private CinemaCameraController camController;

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
        _focus = Focus.Default;
        uiGameplay = GetComponent<UIGameplay>();
        _specialProjectiles = new();
    }

    private void OnEnable()
    {
        GameManager.onGameReady += (_, _) => GameReady();
        ObjectivesTracker.onGameEnd += OnGameEnd;

        // Only GunBehaviours that exist when this is enabled get the handler.
        var behaviours = FindObjectsOfType<GunBehaviours>();
        foreach (var b in behaviours)
        {
            b.onWeaponChanged += OnWeaponChanged;
        }
    }

    private void OnDisable()
    {
        GameManager.onGameReady -= (_, _) => GameReady();
        ObjectivesTracker.onGameEnd -= OnGameEnd;
    }

    private void OnWeaponChanged(Gun gun)
    {
        // Non-reloadable guns get 0 maximum and 0 charges. The Alt cooldowns pause for clips of 1
        // or less. The Main cooldown pauses when the gun's ID is 5.
        _shooting.MaxAmount = gun.Reloadable ? gun.GunData.amount : 0;

        var isHack = gun.ID == 5;

        _shooting.GetCooldown(CooldownType.Alt1).SetPause(gun.GunData.clip <= 1);
        _shooting.GetCooldown(CooldownType.Alt2).SetPause(gun.GunData.clip <= 1);
        _shooting.GetCooldown(CooldownType.Main).SetPause(isHack);

        _shooting.Charges = gun.Reloadable ? _shooting.MaxAmount : 0;
    }

    private void OnGameEnd(ObjectivesTracker.Status status, ObjectivesTracker.StatusData data)
    {
        GameOver(status == ObjectivesTracker.Status.Win);
    }

    private void GameReady()
    {
        _player = Player.instance;

        // Third-person movement is the default. It is replaced only for MobileJoystick input.
        _moving = new ThirdPersonControls();     
                
        switch (_player.data.inputMode)
        {
            case InputMode.MobileJoystick:
                var joystick = _player.ui.mobileControls.GetJoystick();
                _moving = new JoystickControls(joystick);
                break;
            default:
                break;
        }
        
        // _shooting is created here. GameUpdate only reaches it after the state below becomes
        // Active.
        _shooting = new ShootControls(gameObject, uiGameplay);
        _shooting.UpdateButtonsSprites(_player.data.inputMode);
        _shooting.onBarValueChanged += () => _player.gun.UseCharge();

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
        _moving = new ThirdPersonControls();
        _shooting = new ShootControls(gameObject, uiGameplay);

        _shooting.OnCooldownPause(CooldownType.Main, _player.gun.GunData.clip <= 1);
        _shooting.OnCooldownPause(CooldownType.Alt1, _player.gun.GunData.clip <= 1);
        _shooting.OnCooldownPause(CooldownType.Alt2, _player.gun.GunData.clip <= 1);
    }

    public void Initialize(World world)
    {
        _config = Config.Instance<CameraConfig>(EntityName.Camera.ToString());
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
        
        var fingers = GetFingers();
        
        _shooting.UpdateAll(Time.time, fingers);

        switch (_state)
        {
            // Shoots on any frame when slot 0 is ready and no UI element is pressed, with a
            // non-final shot.
            case State.Active when CanShoot() && _shooting.IsReady(0, true):
                ActualShoot(false);
                break;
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
        // The main shot is hidden only when the focus has cameras set. Each call adds one to the
        // perspective counter.
        camController.UsePerspectiveCam(_focus is { cameras: true });
        _wantsToFocus = false;

        _focusing = false;
        _unfocusing = false;
        
        _shooting.UpdateButtonsSprites(_player.data.inputMode);
    }

    public void UpdateControlsUI()
    {
        _shooting.UpdateButtonsSprites(_player.data.inputMode);     
    }

    public void TryToShoot()
    {
        if (_state != State.Active)
            return;

        if (!CanShoot())
            return;

        // Picks the highest ready slot, 2 then 1. Otherwise it falls back to 0 even if 0 is not
        // ready.
        int index = _shooting.IsReady(2, true ) ? 2 : 
            _shooting.IsReady(1, true ) ? 1 : 0;

        ActualShoot(true, index);
    }

    private void ActualShoot(bool final, int bulletIndex = 0)
    {
        float correction = 0;
        // The movement correction applies only with Mobile input and a non-zero velocity.
        if (_player.body.movement.velocity != Vector3.zero && _player.data.inputMode == InputMode.Mobile)
        {
            correction = camController.GetFovMoveCorrection();   
        }
        
        
        List<Transform> muzzles;

        // Guns whose name contains "Chicken" get their muzzles from the main spherical camera
        // body's position.
        if (_player.gun.Name.Contains("Chicken"))
        {
            muzzles = _player.gun.GetMuzzles(camController.GetMainCam().body.position, correction , bulletIndex);
        }
        else
        {
            muzzles = _player.gun.GetMuzzles(correction: correction, bulletIndex:bulletIndex);
        }

        // The final shot starts before any muzzle fires.
        if (final)
            _player.gun.StartFinalShot(bulletIndex);
        
        foreach (var muzzle in muzzles)
        {
            _player.gun.ShootLogic(_focus, muzzle.position, muzzle.forward);
            onShoot?.Invoke(muzzle.position);
        }
    }

    private void CreateControls()
    {
    }

    public void Cancel()
    {
    }

    public void SetFocus(Focus focus)
    {
        var lastFocus = _focus;
        _wantsToFocus = true;

        // Focusing depends on the new focus having change set. Unfocusing depends on the previous
        // focus having it.
        _focusing = focus is { change: true };
        _unfocusing = lastFocus is { change: true };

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
            Debug.LogWarning(focus.description);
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
        // The focus fov is an offset added to NORMAL.
        float fov = _config.NORMAL + _focus.fov;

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
