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

    public override void Update(float deltaTime, List<LeanFinger> fingers)
    {
    }

    /// <summary>
    /// Always 0 here, so swipes produce no camera axis in joystick mode.
    /// </summary>
    public override float GetAxisCustom(string axisName)
    {
        return 0;
    }
}
