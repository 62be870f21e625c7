/*
 * Switches among the Cinemachine virtual cameras held in a dictionary keyed by Cameras, enabling
 * one at a time and keeping their fields of view in step. Initialize must run before the other
 * methods: it stores the config, selects the default camera and caches the SphericalCamera on the
 * first-person camera's parent, which GameUpdate then drives each frame. Actor and button events
 * retarget the cameras, switch to first person and set fields of view. A counted perspective
 * camera can be shown alongside or instead of the active shot. Kill events record the last victim
 * for the kill cam.
 */
using System;
using Cinemachine;
using DG.Tweening;
using UnityEngine;

public partial class CinemaCameraController : MonoBehaviour
{
    /// <summary>
    /// Raised from GameUpdate with the active camera's fov and type, only when that fov matches the
    /// crosshair shot's.
    /// </summary>
    public static Action<float, Cameras> onZoomLevelsUpdate;
    /// <summary>
    /// Raised by ChangeCam after each switch, with the newly active type.
    /// </summary>
    public static Action<Cameras> onCamChange;

    /// <summary>
    /// OnExtraFov turns the raised value into _extraFov, which widens the fov caps in
    /// SetFirstPersonFov.
    /// </summary>
    public static Action<float> onExtraFov;

    [SerializeField]
    private CamerasDictionary cameras;
    [SerializeField]
    private Camera perspective;
    private Cameras _activeCam;

    private CameraConfig _config;
    private float _fov;

    private SphericalCamera _cam;

    /// <summary>
    /// Makes PlayKillCam switch only once; KillCamSetup clears it first, so each new target plays
    /// again.
    /// </summary>
    private bool _killCamActivated;

    private int _cullingMask;
    /// <summary>
    /// Number of UsePerspectiveCam calls not yet matched by ReleasePerspective; the perspective
    /// camera shows while it is above zero.
    /// </summary>
    private int _perspectiveCameraCounter;
    
    /// <summary>
    /// Set by ToggleFirstToThird to -1 or 1, read by SetFirstPersonFov, then reset to 0 there.
    /// </summary>
    private int _mainCamCounter;
    
    private float _extraFov;
    private float _defaultMaxFov;

    private Actor _lastKill;

    private void Awake()
    {
        The.Camera = this;
        _defaultMaxFov = 130;
        _cullingMask = perspective.cullingMask;
    }

    private void OnEnable()
    {
        Actor.onCameraChanged += ToggleFirstToThird;
        Actor.onCameraTargetChanged += SetTarget;
        IronSightButton.onFovButtonHeld += SetFirstPersonFov;
        onExtraFov += OnExtraFov;
        ZoomButton.onFovButtonHeld += SetFov;
        GameEvents.onActorKilled += OnActorKilled;
        GameEvents.onGameStatusChanged += OnGameEnd;
    }

    private void OnDisable()
    {
        Actor.onCameraChanged -= ToggleFirstToThird;
        Actor.onCameraTargetChanged -= SetTarget;
        IronSightButton.onFovButtonHeld -= SetFirstPersonFov;
        ZoomButton.onFovButtonHeld -= SetFov;
        onExtraFov -= OnExtraFov;
        GameEvents.onActorKilled -= OnActorKilled;
        GameEvents.onGameStatusChanged -= OnGameEnd;
    }

    private void OnActorKilled(Actor actor)
    {
        _lastKill = actor;
    }

    /// <summary>
    /// A won level ends on the kill cam, framing the last kill.
    /// </summary>
    private void OnGameEnd(ObjectivesTracker.Status status, ObjectivesTracker.StatusData data)
    {
        if (status == ObjectivesTracker.Status.Win)
            KillCamSetup(_lastKill);
    }

    private void OnExtraFov(float v)
    {
        // Values under 3 leave the extra at 0; otherwise it is v/60, so 30 gives 0.5, which raises
        // _defaultMaxFov by 1.5.
        _extraFov = 0;
        if (v < 3)
            return;
        
        _extraFov = v / 60;
    }

    public void UsePerspectiveCam(bool hideMain)
    {
        perspective.gameObject.SetActive(true);

        if (hideMain)
            cameras[_activeCam].enabled = false;

        _perspectiveCameraCounter++;
        HandlePerspectiveCam();
    }

    public void ReleasePerspective(bool showMain)
    {
        --_perspectiveCameraCounter;
        if (showMain)
            cameras[_activeCam].enabled = true;

        HandlePerspectiveCam();
    }

    public Camera GetPerspectiveCamera()
    {
        return perspective;
    }

    private void HandlePerspectiveCam()
    {
        // At zero the active virtual camera is re-enabled as well, so a hideMain is undone even if
        // the last release passes showMain false. A negative count means more releases than uses,
        // and throws.
        if (_perspectiveCameraCounter > 0)
        {
            perspective.gameObject.SetActive(true);
            perspective.enabled = true;
            perspective.cullingMask = _cullingMask;
        }
        else if (_perspectiveCameraCounter == 0)
        {
            perspective.gameObject.SetActive(false);
            perspective.enabled = false;
            perspective.cullingMask = _cullingMask;

            cameras[_activeCam].enabled = true;
        }
        else
        {
            throw new IndexOutOfRangeException("There is no way Perspective Camera Counter has a lower value than 0.");
        }
    }


    public void Initialize(CameraConfig camConfig)
    {
        _config = camConfig;
        _fov = _config.NORMAL;

        // Needs _config set just above; all four shots then start at NORMAL.
        ChangeCam(_config.DefaultCamera);
        cameras[Cameras.DefaultShot].fieldOfView = _config.NORMAL;
        cameras[Cameras.CrosshairShot].fieldOfView = _config.NORMAL;
        cameras[Cameras.FirstPerson].fieldOfView = _config.NORMAL;
        cameras[Cameras.IronSightShot].fieldOfView = _config.NORMAL;

        SetSpherical();
    }

    private void SetSpherical()
    {
        // Looked up once and cached; later calls only reinitialize it with the current config.
        if (_cam == null)
            _cam = cameras[Cameras.FirstPerson].transform.parent.GetComponent<SphericalCamera>();
        _cam.Initialize(_config);
    }

    public SphericalCamera GetMainCam()
    {
        return _cam;
    }

    private void SetTarget()
    {
        SetSpherical();

        // Each shot follows its own parent transform and looks at the player's body, so
        // Player.current must be set when the target changes.
        var focused = cameras[Cameras.IronSightShot].transform.parent;
        var playerBody = Player.current.transform;
        cameras[Cameras.IronSightShot].Follow = focused;
        cameras[Cameras.IronSightShot].LookAt = playerBody;

        focused = cameras[Cameras.CrosshairShot].transform.parent;
        cameras[Cameras.CrosshairShot].Follow = focused;
        cameras[Cameras.CrosshairShot].LookAt = playerBody;

        focused = cameras[Cameras.DefaultShot].transform.parent;
        cameras[Cameras.DefaultShot].Follow = focused;
        cameras[Cameras.DefaultShot].LookAt = playerBody;

        focused = cameras[Cameras.FirstPerson].transform.parent;
        cameras[Cameras.FirstPerson].Follow = focused;
        cameras[Cameras.FirstPerson].LookAt = playerBody;
    }

    public void ChangeCam(Cameras camType, int priority = 11)
    {
        // All four are disabled before the requested one is enabled, leaving only that one on. The
        // priority defaults to 11, and the kill cam passes -10.
        cameras[Cameras.DefaultShot].enabled = false;
        cameras[Cameras.FirstPerson].enabled = false;
        cameras[Cameras.CrosshairShot].enabled = false;
        cameras[Cameras.IronSightShot].enabled = false;
        cameras[camType].enabled = true;
        _activeCam = camType;
        var cam = cameras[_activeCam];
        cam.Priority = priority;

        onCamChange?.Invoke(_activeCam);
    }

    private void ToggleFirstToThird(bool first)
    {
        // Both values switch to FirstPerson with FirstPriority. 1 keeps the passed fov as the base
        // in SetFirstPersonFov, while -1 clamps to 0 and uses MAX_MOVING instead.
        _mainCamCounter = first ? -1 : 1;
        float correction = GetFovMoveCorrection();
        ChangeCam(Cameras.FirstPerson, _config.FirstPriority);
        SetFirstPersonFov(_config.NORMAL + correction);
    }
    
    /// <summary>
    /// The player's speed, scaled against movingSpeed and clamped to 0..1, picks a point in the
    /// NORMAL to MAX_MOVING gap. For example, movingSpeed 5 with velocity 2.5 gives 0.5, which is half
    /// the gap. If movingSpeed is 0 the factor is 0.
    /// </summary>
    public float GetFovMoveCorrection()
    {
        var velocity = Player.current.Controller.velocity.magnitude;
        velocity = Mathf.InverseLerp(0, _config.movingSpeed, velocity);
        
        float correction = _config.MAX_MOVING - _config.NORMAL;
        correction = Mathf.Lerp(0, correction, velocity);
        return correction;
    }

    private void SetFirstPersonFov(float to)
    {
        float aim = _config.MAX_MOVING;
        // Example with NORMAL 60, MAX_MOVING 80, counter 0, at rest: Lerp(80, to, 0) is 80, minus
        // 60 gives a correction of 20, and the first-person fov is 80.
        float correction = Mathf.Lerp(aim, to, Mathf.InverseLerp(0, 1, _mainCamCounter)) - _config.NORMAL;
        correction += GetFovMoveCorrection();
        // The cap base is 110 plus three times _extraFov. First person is capped at 84% of it
        // (92.4 with no extra), iron sight at 64% (70.4).
        _defaultMaxFov = 110 + _extraFov * 3;
        
        float fov = Mathf.Clamp(_config.NORMAL + correction, _config.NORMAL, _defaultMaxFov - (_defaultMaxFov * 0.16f));
        cameras[Cameras.FirstPerson].fieldOfView = fov;
        // The third-person shots take the same value without the clamp.
        cameras[Cameras.DefaultShot].fieldOfView = _config.NORMAL + correction;
        cameras[Cameras.CrosshairShot].fieldOfView = _config.NORMAL + correction;
        cameras[Cameras.IronSightShot].fieldOfView = Mathf.Clamp(_config.NORMAL - 15f,0, _defaultMaxFov - (_defaultMaxFov * 0.36f));

        // Back at 0, calls made without a toggle in between use MAX_MOVING as the base and ignore
        // the passed value.
        _mainCamCounter = 0;
        SetSpherical();
    }

    public float GetFirstPersonFov()
    {
        return cameras[Cameras.FirstPerson].fieldOfView;
    }

    public void SetFov(float fov)
    {
        // Keeps the replaced fov in _fov before applying the new one to the active camera.
        _fov = cameras[_activeCam].fieldOfView;
        cameras[_activeCam].fieldOfView = fov;
    }

    private void ToFov(float fov)
    {
        Cameras nextType = Cameras.DefaultShot;
        var nextCam = cameras[nextType];

        nextCam.fieldOfView = fov;
    }

    public Cameras GetCurrentCamType()
    {
        return _activeCam;
    }

    public void KillCamSetup(Actor target)
    {
        if (target == null)
            return;

        // Cleared so PlayKillCam runs even after an earlier kill cam.
        _killCamActivated = false;
        cameras[Cameras.DefaultShot].LookAt = target.transform;
        PlayKillCam();
    }

    private void PlayKillCam()
    {
        if (_killCamActivated)
            return;

        ChangeCam(Cameras.DefaultShot, -10);
        // The kill shot's parent moves to the first sibling slot in the hierarchy.
        cameras[Cameras.DefaultShot].transform.parent.SetAsFirstSibling();
        
        
        _killCamActivated = true;
    }

    public void GameUpdate(float deltaTime)
    {
        var player = Player.current;
        // _cam must already be cached by Initialize or SetTarget.
        _cam.GameUpdate(deltaTime);

        var fov = cameras[_activeCam].fieldOfView;
        
        // The match holds whenever the crosshair shot is active, and also when another shot shares
        // its fov.
        if (player != null && Mathf.Approximately(cameras[Cameras.CrosshairShot].fieldOfView, fov))
        {
            onZoomLevelsUpdate?.Invoke(fov, _activeCam);
        }
    }
}
