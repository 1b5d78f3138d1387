/*
 * Fades the shared PLAYER joystick in or out each frame, as chosen by Mode. Mode 1 raises the
 * alpha of its area and touch colours until the area alpha reaches 1. Mode 2 lowers both and
 * disables the joystick once the area alpha falls below 0.05. Any other Mode leaves the joystick
 * untouched.
 */
using UnityEngine;

public class JoystickFadeInOut : MonoBehaviour
{
    private float mFadeTime;
    public int Mode = 0;

	private void Start () 
    {
        // The fade duration in seconds is read once; Update divides by it every frame.
        mFadeTime = PLAYER.GameConfig.Get("JoystickFadeInOut").GetFloat("time");
	}

    private void Update () 
    {
        if (1 == Mode) FadeIn();
        else if (2 == Mode) FadeOut();
	}

    private void FadeOut()
    {
        if (PLAYER.Joystick.areaColor.a > 0)
        {
            // Each frame moves alpha by the elapsed share of the fade time. With time 0.5 and a 60
            // fps frame (about 0.0167 s), the step is about 0.033, so a full fade takes about half
            // a second.
            float i = Time.deltaTime / mFadeTime;
            float alpha = PLAYER.Joystick.areaColor.a - i;
            PLAYER.Joystick.areaColor.a = alpha;
            PLAYER.Joystick.touchColor.a = alpha;
            if (PLAYER.Joystick.areaColor.a < 0.05)
                PLAYER.DisableJoystick(true);
        }
        else
        {
            return;
        }
    }

    private void FadeIn()
    {
        if (PLAYER.Joystick.areaColor.a < 1)
        {
            float i = Time.deltaTime / mFadeTime;
            float alpha = PLAYER.Joystick.areaColor.a + i;
            PLAYER.Joystick.areaColor.a = alpha;
            PLAYER.Joystick.touchColor.a = alpha;
        }
        else
        {
            return;
        }
    }
}
