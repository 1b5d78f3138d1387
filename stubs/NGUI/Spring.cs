// Part of the NGUI stand-in: the damped step that SpringPanel and SpringPosition share; each
// frame the remaining distance shrinks by the factor exp(-strength * deltaTime).
using UnityEngine;

internal static class Spring
{
    public static Vector3 Step(Vector3 current, Vector3 target, float strength, float deltaTime)
    {
        float keep = Mathf.Exp(-strength * deltaTime);
        return target + (current - target) * keep;
    }
}
