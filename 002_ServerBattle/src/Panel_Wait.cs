/*
 * Spins its icon two full turns per second (720° per second), fades out over 0.3 s, and destroys
 * itself on close.
 */
using UnityEngine;

public class Panel_Wait : IPanel
{
	Transform m_icon;

    protected override void OnAwake()
    {
		m_icon = transform.FindChild("Sprite_Icon");
        EnableFade(0f, 0.3f);
    }

    protected override void OnUpdate()
    {
		float delta_time = Time.deltaTime;
		m_icon.Rotate(0f, 0f, delta_time * 2.0f * 360.0f);
    }

    protected override void OnClose()
    {
        Destroy(gameObject);
    }
}
