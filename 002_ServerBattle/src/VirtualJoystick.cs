using UnityEngine;

/// <summary>
/// The on-screen joystick's state: whether it takes input, and the colours of its area and of
/// its touch mark, which JoystickFadeInOut fades.
/// </summary>
public class VirtualJoystick
{
    public bool enable = true;
    public Color areaColor = Color.white;
    public Color touchColor = Color.white;
}
