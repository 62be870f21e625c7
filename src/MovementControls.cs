/*
 * Turns touch drags into camera turning. While any finger is down, the last finger's scaled delta
 * accumulates into an axis that is broadcast through the static onScrolling action. With no
 * fingers, StopCam decays that axis and broadcasts it again. Update is virtual so other input
 * sources can replace it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Lean.Touch;
using UnityEngine;

public class MovementControls
{
    public static Action<float, Vector2> onScrolling = (_, _) => { };

    private const string xAxis = "CameraX";
    private float moveSpeedMultiplier = 0;
    private Vector2 _axis;

    private float _sensitivity;
    private float _sideScrollSpeed;
    private float _sideWidth;
    private float _sideHeight;

    /// <summary>
    /// A held touch turns the camera; once every finger is lifted the turn stops.
    /// </summary>
    public virtual void Update(float deltaTime, List<LeanFinger> fingers)
    {
        // The remote config's sensitivity, raised by each step of the player's setting.
        _sensitivity = The.Resources.remoteConfig.controls_android_sensitivity + Var.GetSensitivity() * The.Resources.remoteConfig.controls_sensitivity_settings_offset;

        if (fingers.Count > 0)
            OnMoveCam(fingers);
        else
            StopCam();
    }

    private void OnMoveCam(List<LeanFinger> moveFingers)
    {
        // Only the last finger steers. Dividing by screen height keeps a drag's turn the same at
        // any resolution, and the vertical delta is inverted.
        var point = moveFingers[^1].ScaledDelta;
        
        var mul = _sensitivity / Screen.height;
        _axis.x += point.x * mul;
        _axis.y += -point.y * mul;
        
        onScrolling?.Invoke(_axis.y, new Vector2(_axis.x, 0));
    }

    private void StopCam()
    {
        if (_axis == Vector2.zero)
        {
            moveSpeedMultiplier = 0;
            return;
        }

        float decelerationMultiplier = 10f;

        // The multiplier is only ever 0 here, and this step keeps it 0, so the lerps zero the axis
        // on the first frame without fingers.
        moveSpeedMultiplier += ((0 - moveSpeedMultiplier) / 2f) * decelerationMultiplier * moveSpeedMultiplier;
        moveSpeedMultiplier = Mathf.Clamp01(moveSpeedMultiplier);

        _axis.x = Mathf.Lerp(0, _axis.x, moveSpeedMultiplier);
        _axis.y = Mathf.Lerp(0, _axis.y, moveSpeedMultiplier);
        
        onScrolling?.Invoke(_axis.y, new Vector2(_axis.x, 0));
    }

    public void OnGameEnd()
    {
        _axis = Vector2.zero;
        StopCam();
    }

    public virtual float GetAxisCustom(string axisName)
    {
        // CameraX returns the horizontal axis negated; any other name gives the vertical axis.
        return axisName == xAxis ? -_axis.x : _axis.y;
    }
}
