/*
 * Turns per-frame touch input into shot events raised through onShoot. The base class keeps a
 * delay timer that subclasses advance with UpdateDelay and clear with Reset. ShootOnHold fires
 * repeatedly while a finger stays down. ShootOnReleaseControls fires once when the fingers lift,
 * if they were held for the delay. Update must run each frame with the elapsed time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Lean.Touch;
using System.Runtime.CompilerServices;

public abstract class ShootControls
{
    [SerializeField]
    protected float _delay = 0f;
    [SerializeField]
    protected float _delayProgress = 0f;

    protected bool gun;

    /// <summary>
    /// Raised on every shot the touches ask for.
    /// </summary>
    public Action onShoot = delegate { };

    public abstract void Update(float deltaTime, List<LeanFinger> fingers, Vector2 center, bool canShoot);

    /// <summary>
    /// Drops the shot handlers, so a disposed control fires nothing.
    /// </summary>
    public void Dispose() {
        onShoot = delegate { };
    }

    public virtual void SetShootDelay(Gun gun, float delay) {
        this._delay = delay;
    }


    protected void Reset() {
        this._delayProgress = 0;
    }

    /// <summary>
    /// With a delay of 0 this holds at once.
    /// </summary>
    protected bool IsAfteDelay() {
        return this._delayProgress >= _delay;
    }

    protected bool UpdateDelay(float delta) {
        this._delayProgress += delta;
        return IsAfteDelay();
    }
}

public class ShootOnHold : ShootControls
{
    private float _initialDelay = 0f;

    public override void Update(float deltaTime, List<LeanFinger> fingers, Vector2 center, bool canShoot) {
        if (fingers.Count > 0) {
        }
        else {
            // Lifting every finger restarts the timer for the next press.
            Reset();
            return;
        }

        // The timer pauses, and does not reset, while shooting is blocked.
        if (!canShoot)
            return;

        // With a delay of 0.5 and frames of 0.2, this fires on the third frame, at 0.6.
        if (UpdateDelay(deltaTime))
            Fire();
    }

    /// <summary>
    /// Holding fires again each time the delay is met.
    /// </summary>
    private void Fire() {
        Reset();
        onShoot();
    }
}

public class ShootOnReleaseControls : ShootControls
{
    private bool _holding;

    public override void SetShootDelay(Gun gun, float delay) {
        base.SetShootDelay(gun, delay);
    }

    public override void Update(float deltaTime, List<LeanFinger> fingers, Vector2 center, bool canShoot) {
        if (fingers.Count > 0) {
            this._holding = true;
        }
        else {
            if (_holding) {
                // Fires only if progress reached the delay before release.
                if (IsAfteDelay()) {
                    Fire();
                }
            }
            this._holding = false;
            Reset();
            return;
        }

        if (!canShoot) {
            return;
        }

        // The result is ignored: the shot waits for release.
        UpdateDelay(deltaTime);
    }

    private void Fire() {
        onShoot();
    }

}
