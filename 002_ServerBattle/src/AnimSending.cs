/*
 * Spins trans about z at 720 degrees per second, which is two full turns each second.
 */
using UnityEngine;

public class AnimSending : AnimBase
{
    public Transform trans;

    protected override void OnUpdate()
    {
        float delta = Time.deltaTime;
        trans.Rotate(0, 0, -delta * 720f);
    }
}
