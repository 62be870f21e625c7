/*
 * Controls a Cinemachine virtual camera during play and at game end. Initialize caches the camera
 * and its Perlin noise component, then hooks the current player; once a gun exists, shots add
 * recoil and a short noise shake, and zoom updates change the field of view. Each GameUpdate
 * follows the player with recoil until a non-None game status arrives. After that, the main camera
 * tweens to a close view of the player and the virtual camera slerps onto the player's pose.
 */
using UnityEngine;
using Cinemachine;
using DG.Tweening;
public class SphericalCamera : MonoBehaviour
{
    const string AxisY = "CameraY";
    const string AxisX = "CameraX";
    CinemachineVirtualCamera _vcam;
    CameraConfig _config;
    Transform _followTarget;
    Transform _actualTarget;
    /// <summary>
    /// _recoil builds up with each shot; _regain holds the pitch kick applied last frame so that it
    /// can be undone on the next one.
    /// </summary>
    float _recoil;
    float _regain;
    float _recoilPower;
    CinemachineBasicMultiChannelPerlin _perlin;
    Player _player;
    float _upgrade;
    bool _gameEnd;
    Tween _shakeTween;
    /// <summary>
    /// This must run before GameUpdate, because RegainControl reads _config and _player, which are
    /// set here.
    /// </summary>
    public void Initialize(CameraConfig config)
    {
        _vcam = GetComponent<CinemachineVirtualCamera>();
        _perlin = _vcam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        _config = config;
        GetPlayer();
    }
    void OnEnable()
    {
        GameEvents.onGameStatusChanged += OnGameEnd;
    }
    void OnDisable()
    {
        GameEvents.onGameStatusChanged -= OnGameEnd;
    }
    void OnGameEnd(ObjectivesTracker.Status status, ObjectivesTracker.StatusData data)
    {
        // Any status other than None, win or not, switches the camera into its end mode.
        if (status == ObjectivesTracker.Status.None)
            return;
        _gameEnd = true;
        var pTransform = Player.current.transform;
        var tweenPos = Camera.main.transform.position;
        // These are world-axis offsets from the player: a win ends 2 units back on z, and any
        // other result ends 3 back and 0.35 up.
        if (status == ObjectivesTracker.Status.Win)
            tweenPos = pTransform.position + new Vector3(0, 0, -2.0f);
        else
            tweenPos = pTransform.position + new Vector3(0, 0.35f, -3f);

        // The shake tween's timeScale ramps from 1 to 0 over 0.2 s, freezing any shake in
        // progress.
        DOVirtual.Float(1, 0, 0.2f, (f) =>
        {
            if(_shakeTween != null)
                _shakeTween.timeScale = f;
        });
        
        Camera.main.transform.DOLookAt(pTransform.position + (pTransform.forward * 0.5f),1);


        var linearity = status == ObjectivesTracker.Status.Win ? 5 : 1; 
        Camera.main.transform.DOMove(tweenPos, 1.2f)
            .SetEase(Ease.OutQuint, linearity, 0.7f)
            .SetAutoKill(true);
    }
    void ZoomChanged(float fov, Cameras type)
    {
        // Only DefaultShot zoom levels change this camera's lens.
        if (type != Cameras.DefaultShot)
            return;
        _vcam.m_Lens.FieldOfView = fov;
    }
    void OnShot(Vector3 hitpoint)
    {
        // Each shot adds 0.02 recoil and a shake with gain 0.2 that lasts 0.1/1.25 = 0.08 s.
        AddRecoil(0.02f); 
        Shake(hitpoint, 0.2f, .002f, 0.1f);
    }
    public void GameUpdate(float deltaTime)
    {
        if (!_gameEnd)
        {
            RegainControl(deltaTime);
            return;
        }
            
        var pos = Player.current.transform.localPosition;
        var eulerAngles = Player.current.transform.localEulerAngles; 
        // At 60 fps, deltaTime·25 ≈ 0.42 of the remaining gap is closed each frame, while the
        // angles are copied directly.
        _vcam.transform.localPosition = Vector3.Slerp(_vcam.transform.localPosition, pos, deltaTime * 25);  
        _vcam.transform.localEulerAngles = eulerAngles;
    }


    public void Shake(Vector3 source, float gain = .5f, float freq = .1f, float time = 1f)
    {
        // The previous shake is killed so that only one tween writes the noise gains.
        if (_shakeTween != null && _shakeTween.IsActive())
            _shakeTween.Kill();

        var initialGain = gain;
        var initialFreq = freq;
        
        // The tween runs for time/1.25, so the default 1 s gives 0.8 s, and both gains fall
        // linearly to 0; turning off auto-kill keeps the tween object so OnGameEnd can still set
        // its timeScale.
        _shakeTween = DOVirtual.Float(0, 1f, time/1.25f, (f) =>
        {
            _perlin.m_FrequencyGain = Mathf.Lerp(initialFreq, 0, f);
            _perlin.m_AmplitudeGain = Mathf.Lerp(initialGain, 0, f);
        }).SetAutoKill(false);
        
        
        
    }
    void AddRecoil(float power)
    {
        _recoil += power;
    }

    float GetUpgradedValue()
    {
        return Player.current.CurrentGun.GetUpgradeValue(Upgrade.Type.Stability);

    }

    void GetPlayer()
    {
        // This returns early when there is no player or it is already hooked, so the events are
        // not subscribed twice for the same player.
        if (Player.current == null || Player.current == _player)
            return;
        
        if (Player.current.CurrentGun != null)
        {
            CinemaCameraController.onZoomLevelsUpdate += ZoomChanged;
            Controls.onShoot += OnShot;
        }
        
        _upgrade = GetUpgradedValue();
        _player = Player.current;
    }
    /// <summary>
    /// Follows the player: the rig's pivot stays on it, so turning the rig swings its shots around
    /// the player. A shot's recoil lifts the view by the config's power and comes back at its
    /// regain speed.
    /// </summary>
    void RegainControl(float deltaTime)
    {
        transform.position = _player.transform.position + _config.offset;

        var remote = The.Resources.remoteConfig;
        // For example, with a regain speed of 0.1 and deltaTime 0.02, recoil drops by 0.002 per
        // frame.
        _recoil = Mathf.MoveTowards(_recoil, 0f, deltaTime * remote.physics_recoil_regain_speed);
        float kick = _recoil * remote.physics_recoil_power;
        var euler = transform.localEulerAngles;
        // Adding back the last frame's _regain before subtracting the new kick keeps the pitch
        // offset equal to the current kick: with kick 2 and then 1.5, the pitch goes from base−2
        // to base−1.5 instead of accumulating.
        transform.localRotation = Quaternion.Euler(euler.x + _regain - kick, euler.y, 0f);
        _regain = kick;
    }
}
