using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;

public class JoystickControls : MovementControls
{
    private Joystick _stick;
    private float _sensitivity;
    public JoystickControls(Joystick stick)
    {
        _stick = stick;
    }

    /// <summary>
    /// The stick's tilt turns the camera as a held swipe does.
    /// </summary>
    public override void Update(float deltaTime, List<LeanFinger> fingers)
    {
        _sensitivity = Var.GetSensitivity();
        onScrolling(_stick.Vertical * _sensitivity, new Vector2(_stick.Horizontal * _sensitivity, 0));
    }

    /// <summary>
    /// Always 0 here, so swipes produce no camera axis in joystick mode.
    /// </summary>
    public override float GetAxisCustom(string axisName)
    {
        return 0;
    }
}
